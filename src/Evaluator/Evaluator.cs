/*
 * Evaluates infix expressions by converting the tokenizer's stream to postfix order with a
 * shunting-yard pass, then reducing that postfix queue on a value stack. Each step is delegated to
 * a replaceable handler: unary/binary acceptance, grouping, precedence, operator evaluation and
 * identifier lookup. The caller's tag object is handed unchanged to every handler call. The
 * constructor installs the default handlers for everything except identifier lookup, which must be
 * set before any expression containing an identifier can be evaluated. Any exception other than
 * EvaluationException raised during evaluation is wrapped in an EvaluationException.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;

namespace Torritix.Toad.SmartGrid.Evaluator
{
    public sealed class Evaluator
    {
        /// <summary>
        /// Resolves an identifier token to a value; the returned object is pushed onto the value
        /// stack unchanged, so it may be an IEvaluatorValue that later operators unwrap.
        /// </summary>
        public delegate object IdentifierEvaluationHandler(object tag, string identifier);
        public delegate bool OperatorBinaryHandler(object tag, string oper);

        /// <summary>
        /// Receives the operands in left-to-right order: a single value for a unary operator and
        /// two values for a binary one.
        /// </summary>
        public delegate object OperatorEvaluationHandler(object tag, string oper, params
object[] values);

        public delegate string OperatorGroupHandler(object tag, string oper);
        public delegate int OperatorPrecedenceHandler(object tag, string oper, bool unary);
        public delegate bool OperatorUnaryHandler(object tag, string oper);
        /// <summary>
        /// Each handler field is invoked without a null check except identifierEvaluationEvent, so
        /// setting any other one to null makes its first invocation throw, which Evaluate then
        /// wraps.
        /// </summary>
        OperatorPrecedenceHandler operatorPrecedenceEvent;
        OperatorBinaryHandler operatorBinaryEvent;
        OperatorUnaryHandler operatorUnaryEvent;
        OperatorEvaluationHandler operatorEvaluationEvent;
        OperatorGroupHandler operatorGroupEvent;
        IdentifierEvaluationHandler identifierEvaluationEvent;


        /// <summary>
        /// Returns a boxed bool for the seven comparison operators and null for any other operator.
        /// Two null/DBNull operands compare true under every operator, even "&lt;&gt;", while
        /// exactly one null gives false under every operator, even "!=".
        /// </summary>
        static object Compare(string oper, object val1, object val2)
        {
            IComparable v1 = GetComparable(val1);
            IComparable v2 = GetComparable(val2);
            if (v1 == null && v2 == null) {
                return true;
            }
            if (v1 == null || v2 == null) {
                return false;
            }
            // Mixed types are coerced before CompareTo: a string on either side turns the other
            // into text, two numbers both become double, and anything else falls back to text. For
            // example, int 5 against "5" compares "5" with "5" and is equal, while int 5 against
            // decimal 5.0 compares 5.0 with 5.0.
            if (v1.GetType() != v2.GetType()) {
                if (v1 is string) {
                    v2 = v2.ToString();
                } else if (v2 is string) {
                    v1 = v1.ToString();
                } else {
                    bool numeric1 = IsNumber(v1);
                    bool numeric2 = IsNumber(v2);
                    if (numeric1 && numeric2) {
                        if (!(v1 is double)) {
                            v1 = Convert.ToDouble(v1);
                        }
                        if (!(v2 is double)) {
                            v2 = Convert.ToDouble(v2);
                        }
                    } else {
                        v1 = v1.ToString();
                        v2 = v2.ToString();
                    }
                }
            }
            switch (oper.ToUpper()) {
                case ">=":
                    return (v1.CompareTo(v2) >= 0);
                case "<=":
                    return (v1.CompareTo(v2) <= 0);
                case ">":
                    return (v1.CompareTo(v2) > 0);
                case "<":
                    return (v1.CompareTo(v2) < 0);
                case "=":
                    return (v1.CompareTo(v2) == 0);
                case "<>":
                    return (v1.CompareTo(v2) != 0);
                case "!=":
                    return (v1.CompareTo(v2) != 0);
            }
            return null;
        }

        /// <summary>
        /// Only these boxed primitive numeric types count as numbers; float, sbyte and char do not,
        /// so they are compared as text when mixed with other types.
        /// </summary>
        static bool IsNumber(IComparable comp)
        {
            return (comp is Int32 || comp is double || comp is Int16 || comp is Int64 || comp
is UInt16 || comp is UInt32 || comp is UInt64 || comp is byte || comp is decimal);
        }

        /// <summary>
        /// Each setter replaces the previous handler; nothing chains. Passing null to the
        /// identifier setter makes every identifier fail with an "Invalid identifier" error.
        /// </summary>
        public void SetIdentifierEvaluationHandler(IdentifierEvaluationHandler handler)
        {
            identifierEvaluationEvent = handler;
        }

        public void SetOperatorEvaluationHandler(OperatorEvaluationHandler handler)
        {
            operatorEvaluationEvent = handler;
        }

        public void SetOperatorBinaryHandler(OperatorBinaryHandler handler)
        {
            operatorBinaryEvent = handler;
        }

        public void SetOperatorUnaryHandler(OperatorUnaryHandler handler)
        {
            operatorUnaryEvent = handler;
        }

        public void SetOperatorPrecedenceHandler(OperatorPrecedenceHandler handler)
        {
            operatorPrecedenceEvent = handler;
        }

        public void SetOperatorGroupHandler(OperatorGroupHandler handler)
        {
            operatorGroupEvent = handler;
        }

        /// <summary>
        /// A lower number binds tighter, because Evaluate pops queued operators whose value is less
        /// than or equal to the incoming one. Unary + and - share level 2 with "!", and the
        /// explicit case lists cover every capitalisation of "in", "and" and "or". AND and OR share
        /// level 8, so "a OR b AND c" groups as "(a OR b) AND c". Any other operator throws.
        /// </summary>
        public int DefaultOperatorPrecedenceHandler(Object tag, string oper, bool unary)
        {
            switch (oper) {
                case "(":
                case "[":
                    return 0;

                // Closers only reach this handler when they match no open group; a matched closer
                // leaves Evaluate's operator branch before precedence is asked.
                case ")":
                case "]":
                    return 1;

                case "!":
                    return 2;

                case "/":
                case "*":
                case "%":
                    return 3;

                case "+":
                case "-":
                    if (unary) {
                        return 2;
                    } else {
                        return 4;
                    }

                case "||":
                    return 4;

                case "<=":
                case ">=":
                case "<":
                case ">":
                    return 5;

                case "<>":
                case "!=":
                case "=":
                case "in":
                case "IN":
                case "iN":
                case "In":
                    return 6;

                case "&":
                case "|":
                    return 7;

                case "AND":
                case "And":
                case "aND":
                case "ANd":
                case "aNd":
                case "AnD":
                case "anD":
                case "and":
                case "OR":
                case "Or":
                case "oR":
                case "or":
                    return 8;

                case ",":
                    return 9;
            }
            throw new EvaluateException(Global.GetString(typeof(Evaluator), "Invalid operator: {0}", oper));
        }

        /// <summary>
        /// Group openers count as unary so that "(" or "[" at the start of an expression or after
        /// another operator is accepted; closers are not, so an empty call such as "f()" is
        /// rejected when ")" arrives while an operand is expected.
        /// </summary>
        public bool DefaultOperatorUnaryHandler(Object tag, string oper)
        {
            if ((oper == "!" || oper == "-") || oper == "+") {
                return true;
            } else if (oper == "(" || oper == "[") {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every operator except "!" may appear in binary position, including "(" and "[", which is
        /// how calls "f(x)" and indexing "a[i]" are parsed.
        /// </summary>
        public bool DefaultOperatorBinaryHandler(Object tag, string oper)
        {
            if (oper == "!") {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Maps each bracket to its partner in both directions; non-null marks a token as a group
        /// opener or closer for Evaluate.
        /// </summary>
        public string DefaultOperatorGroupHandler(Object tag, string oper)
        {
            if (oper == "(") {
                return ")";
            } else if (oper == "[") {
                return "]";
            } else if (oper == "]") {
                return "[";
            } else if (oper == ")") {
                return "(";
            }
            return null;
        }

        /// <summary>
        /// Dispatches on the operator text. Group openers arrive here as operators because Evaluate
        /// moves them to the postfix queue when their group closes. Anything not handled, including
        /// a call whose first operand is not an IEvaluatorValue, falls through to the final throw.
        /// </summary>
        public object DefaultOperatorEvaluatorHandler(Object tag, string oper, params
object[] values)
        {
            // A one-operand "(" is a plain parenthesised expression and yields its content
            // unchanged.
            if (oper == "(") {
                // In this case the first item is a function and the second expression
                // is a list of arguments
                if (values.Length == 1) {
                    return values[0];
                }
                IEvaluatorValue func = values[0] as IEvaluatorValue;
                if (func != null) {
                    object[] array;
                    // A comma list arrives as an array-typed value and is spread into the argument
                    // array; any other argument is passed as a single-element array.
                    IEvaluatorValue arrayval = values[1] as IEvaluatorValue;
                    if (arrayval != null) {
                        if (arrayval.Type == IdentifierType.Array) {
                            array = (object[])arrayval.Value;
                        } else {
                            array = new object[] {
								arrayval.Value
							};
                        }
                    } else {
                        array = new object[] {
							values[1]
						};
                    }
                    return func.Evaluate(array);
                }
            } else if (oper == ",") {
                // Comma has the loosest precedence, so "1,2,3" becomes "1 2 , 3 ,": the first
                // comma builds a new list [1,2] and the second appends 3 to that same instance.
                SimpleArrayValue sarr = values[0] as SimpleArrayValue;
                if (sarr != null) {
                    sarr.Add(values[1]);
                    return values[0];
                } else {
                    SimpleArrayValue nsarr = new SimpleArrayValue();
                    nsarr.Add(values[0]);
                    nsarr.Add(values[1]);
                    return nsarr;
                }
            } else if (oper == "[") {
                // In this case the first item is an array and the second
                // expression is the index of the array requested
                IEvaluatorValue varval = values[0] as IEvaluatorValue;
                // A unary "[" builds an array literal: an existing array operand is copied element
                // by element, and any other operand becomes a one-element array.
                if (values.Length == 1) {
                    SimpleArrayValue arr = new SimpleArrayValue();
                    if ((varval != null && varval.Type == IdentifierType.Array)) {
                        arr.Array.AddRange((ICollection)varval.Value);
                    } else {
                        arr.Add(values[0]);
                    }
                    return arr;
                } else if (varval != null) {
                    // A binary "[" indexes the left operand, unwrapping the index from an
                    // IEvaluatorValue first; a left operand that is not an IEvaluatorValue falls
                    // through to the throw.
                    IEvaluatorValue table = values[1] as IEvaluatorValue;
                    return varval.Index(table != null ? table.Value : values[1]);
                }
            } else if (oper == "||") {
                // Null-tolerant concatenation: a null side is ignored, so null || "x" gives "x"
                // and null || null gives null.
                if (values[0] == null) {
                    if (values[1] == null) {
                        return null;
                    } else {
                        return values[1];
                    }
                } else if (values[1] == null) {
                    return values[0];
                } else {
                    return values[0].ToString() + values[1].ToString();
                }
            } else if (oper == "!") {
                // ParseBool throws NullReferenceException for null, so "!" on a null operand
                // yields false rather than true.
                try {
                    return !ParseBool(values[0]);
                }
catch (NullReferenceException) {
                    return false;
                }
            } else if (String.Compare(oper, "IN", true) == 0) {
                // With an array on the right, the result is true as soon as one element compares
                // equal under "=" rules; otherwise the two sides are compared directly.
                IEvaluatorValue list = values[1] as IEvaluatorValue;
                if (list != null && list.Type == IdentifierType.Array) {
                    foreach (object item in (IEnumerable)list.Value) {
                        object ret = Compare("=", values[0], item);
                        if (ret is bool && ((bool)ret)) {
                            return true;
                        }
                    }
                    return false;
                } else {
                    return Compare("=", values[0], values[1]);
                }
            } else if (String.Compare(oper, "AND", true) == 0 || String.Compare(oper,
"OR", true) == 0) {
                // Both operands are already evaluated because this runs on postfix values, so
                // there is no short-circuiting; a null on either side gives false.
                try {
                    bool val1 = ParseBool(values[0]);
                    bool val2 = ParseBool(values[1]);
                    if (String.Compare(oper, "AND", true) == 0) {
                        return val1 && val2;
                    } else {
                        return val1 || val2;
                    }
                }
catch (NullReferenceException) {
                    return false;
                }
            } else if (oper == ">=" || oper == "<=" || oper == ">" || oper == "<" || oper
== "=" || oper == "<>" || oper == "!=") {
                // Compare returns non-null for every operator in this test, so this branch always
                // returns.
                object ret = Compare(oper, values[0], values[1]);
                if (ret != null) {
                    return ret;
                }
            } else {
                try {
                    double val1;
                    // TryParseNumber throws NullReferenceException on a null operand, which the
                    // catch below turns into a null result, so "null + 1" evaluates to null.
                    if (!TryParseNumber(values[0], out val1)) {
                        throw new InvalidExpressionException();
                    }
                    // non binary operators
                    if (values.Length == 1) {
                        // Only unary + and - are handled with one operand; any other unary
                        // operator reaching here falls through to the final throw.
                        if (oper == "+") {
                            return val1;
                        } else if (oper == "-") {
                            return -val1;
                        }
                    } else {
                        double val2;
                        if (!TryParseNumber(values[1], out val2)) {
                            throw new InvalidExpressionException();
                        }
                        switch (oper) {
                            case "*":
                                return val1 * val2;
                            case "/":
                                // Division follows double rules, so dividing by zero gives
                                // Infinity or NaN instead of throwing.
                                return val1 / val2;
                            case "%":
                                return val1 % val2;
                            case "+":
                                return val1 + val2;
                            case "-":
                                return val1 - val2;
                            case "&":
                                // Bitwise operators truncate both doubles to int first, so 5.9 & 3
                                // is 5 & 3 = 1.
                                return ((int)val1) & ((int)val2);
                            case "|":
                                return ((int)val1) | ((int)val2);
                        }
                    }
                }
catch (NullReferenceException) {
                    return null;
                }
            }
            throw new EvaluateException(Global.GetString(typeof(Evaluator), "Invalid operator: {0}", oper));
        }

        /// <summary>
        /// Accepts a bool or text equal to "true" or "false" ignoring case; anything else, such as
        /// the number 1, throws ArgumentException. A null value throws NullReferenceException,
        /// which callers catch.
        /// </summary>
        public static bool ParseBool(object value)
        {
            if (value == null || value.ToString() == null) {
                throw new NullReferenceException();
            }

            if (value is bool)
                return (bool)value;

            string script = value.ToString();

            if (String.Compare(script, "TRUE", true) == 0) {
                return true;
            }
            if (String.Compare(script, "FALSE", true) == 0) {
                return false;
            }

            throw new ArgumentException(Global.GetString(typeof(Evaluator), "Used non bool value in boolean expression"));
        }

        /// <summary>
        /// Unwraps an IEvaluatorValue and maps null or DBNull to null so Compare can apply its null
        /// rules. Most values are returned as their own IComparable; others are tried as a double
        /// in the invariant culture and finally fall back to their text.
        /// </summary>
        public static IComparable GetComparable(object value)
        {
            IEvaluatorValue eval = value as IEvaluatorValue;
            if (eval != null) {
                value = eval.Value;
            }
            if ((value == null || value is DBNull)) {
                return null;
            }
            IComparable comp = value as IComparable;
            if (comp != null) {
                return comp;
            }
            string str = value as string;
            if (str != null) {
                return str;
            }
            if (value.ToString() == null) {
                return null;
            }
            try {
                IConvertible val = value as IConvertible;
                if (val != null) {
                    return val.ToDouble(new CultureInfo(""));
                }
            } catch {
            }
            return value.ToString();
        }

        /// <summary>
        /// Doubles pass through unchanged. Anything else is parsed from its text in the invariant
        /// culture, so "1.5" reads the same on every system.
        /// </summary>
        public static bool TryParseNumber(object val, out double ret)
        {
            try {
                // The IEvaluatorValue wrapper is unwrapped first so identifier results compare and
                // compute on their inner value.
                IEvaluatorValue eval = val as IEvaluatorValue;
                if (eval != null) {
                    val = eval.Value;
                }
                if (val is double) {
                    ret = (double)val;
                    return true;
                }
                IFormattable formattable = val as IFormattable;
                // Thousands separators are allowed, so the text "1,500" parses as 1500;
                // formattable values such as a decimal are rendered in the invariant culture
                // before parsing.
                return Double.TryParse(formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : val.ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ret);
            }
catch (ArgumentNullException) {
            }
catch (FormatException) {
            }
            ret = 0;
            return false;
        }

        /// <summary>
        /// identifierEvaluationEvent is left unset, so expressions that contain identifiers need
        /// SetIdentifierEvaluationHandler first.
        /// </summary>
        public Evaluator()
        {
            operatorPrecedenceEvent = DefaultOperatorPrecedenceHandler;
            operatorBinaryEvent = DefaultOperatorBinaryHandler;
            operatorUnaryEvent = DefaultOperatorUnaryHandler;
            operatorEvaluationEvent = DefaultOperatorEvaluatorHandler;
            operatorGroupEvent = DefaultOperatorGroupHandler;
        }

        /// <summary>
        /// These overloads pass a null tag and, for strings, tokenize with DefaultTokenizer.
        /// </summary>
        public object Evaluate(string value)
        {
            return Evaluate(null, new DefaultTokenizer(value));
        }

        public object Evaluate(ITokenizer tokenizer)
        {
            return Evaluate(null, tokenizer);
        }

        public object Evaluate(object tag, string value)
        {
            return Evaluate(tag, new DefaultTokenizer(value));
        }

        public object Evaluate(object tag, ITokenizer tokenizer)
        {
            // groups holds the opener text of each open bracket, outputq collects tokens in
            // postfix order, operatorq is the pending operator stack, and stack holds values
            // during the second pass.
            ArrayList groups = new ArrayList();
            ArrayList outputq = new ArrayList();
            ArrayList operatorq = new ArrayList();
            ArrayList stack = new ArrayList();

            // True at the start and after any operator, false after an operand or a closed group;
            // this decides whether an operator token is treated as unary or binary.
            bool expected_operand = true;

            try {
                Token token;
                while ((token = tokenizer.NextToken()) != null) {
                    switch (token.Type) {
                        case TokenType.Operator:
                        case TokenType.BinaryOperator:
                        case TokenType.UnaryOperator:
                            if (expected_operand) {
                                token.SetTokenType(TokenType.UnaryOperator);
                                if (!operatorUnaryEvent(tag, token.Value)) {
                                    throw new EvaluationException(tokenizer, Global.GetString(typeof(Evaluator), "Invalid unary operator: {0}", token.Value));
                                }
                            } else {
                                token.SetTokenType(TokenType.BinaryOperator);
                                if (!operatorBinaryEvent(tag, token.Value)) {
                                    throw new EvaluationException(tokenizer, Global.GetString(typeof(Evaluator), "Invalid unary operator: {0}", token.Value));
                                }
                            }
                            // An operator is always followed by an expected operand, except that a
                            // matching closer resets this to false below.
                            expected_operand = true;

                            string en = operatorGroupEvent(tag, token.Value);
                            if (en != null) {
                                string t = null;
                                if (groups.Count > 0)
                                    t = (string)groups[groups.Count - 1];
                                // A closer matches when the innermost open group's text equals its
                                // partner; for ")" the partner is "(".
                                if (t == en) {
                                    groups.RemoveAt(groups.Count - 1);
                                    expected_operand = false;
                                    Token topop = (Token)operatorq[operatorq.Count - 1];
                                    // Pops operators into the output up to and including the
                                    // opener whose GroupEnd is this closer, so the opener becomes
                                    // a postfix operator and the closer itself is discarded.
                                    do {
                                        topop = ((Token)operatorq[operatorq.Count - 1]);
                                        operatorq.RemoveAt(operatorq.Count - 1);
                                        outputq.Add(topop);
                                    } while (topop.GroupEnd != token.Value);
                                    break;
                                } else {
                                    // Recording GroupEnd both identifies the opener for the
                                    // matching closer and makes it a barrier that the precedence
                                    // loop below never pops past.
                                    token.GroupEnd = en;
                                    groups.Add(token.Value);
                                }
                            }

                            token.Precedence = operatorPrecedenceEvent(tag, token.Value, token.Type == TokenType.UnaryOperator);

                            // Unary operators are pushed without popping, so prefix chains like "-
                            // - 3" queue up and apply to the following operand.
                            if (token.Type == TokenType.UnaryOperator) {
                                operatorq.Add(token);
                            } else {
                                if (operatorq.Count > 0) {
                                    Token topop = (Token)operatorq[operatorq.Count - 1];
                                    // For "1+2*3", "*" (3) does not pop "+" (4), giving "1 2 3 *
                                    // +"; for "1*2+3", "+" pops "*" first, giving "1 2 * 3 +".
                                    while (topop.Precedence <= token.Precedence && topop.GroupEnd == null) {
                                        operatorq.RemoveAt(operatorq.Count - 1);
                                        outputq.Add(topop);
                                        if (operatorq.Count <= 0)
                                            break;

                                        topop = (Token)operatorq[operatorq.Count - 1];
                                    }
                                }
                                operatorq.Add(token);
                            }
                            break;

                        // Operands go straight to the output; token types not listed in this
                        // switch are skipped.
                        case TokenType.Literal:
                        case TokenType.Identifier:
                        case TokenType.Number:
                            outputq.Add(token);
                            expected_operand = false;
                            break;
                    }
                }

                // Reversing makes the remaining operators append in stack-pop order, innermost
                // first.
                operatorq.Reverse();
                foreach (Token pending in operatorq) {
                    outputq.Add(pending);
                }

                // Any opener still recorded here never met its closer; an unmatched closer also
                // ends up recorded and fails here.
                if (groups.Count > 0) {
                    throw new EvaluationException(Global.GetString(typeof(Evaluator), "Mismatching parenthesis"));
                }

                foreach (Token item in outputq) {
                    switch (item.Type) {
                        case TokenType.Identifier:
                            if (identifierEvaluationEvent == null) {
                                throw new EvaluationException(Global.GetString(typeof(Evaluator), "Invalid identifier: {0}", item.Value));
                            } else {
                                // The identifier handler is called in postfix order, once per
                                // occurrence, and its result is pushed as is.
                                stack.Add(identifierEvaluationEvent(tag, item.Value));
                            }
                            break;

                        case TokenType.Literal:
                            // Literal token text is pushed as a string without conversion.
                            stack.Add(item.Value);
                            break;

                        case TokenType.Number:
                            double val;
                            if (TryParseNumber(item.Value, out val)) {
                                stack.Add(val);
                            } else {
                                throw new EvaluationException(Global.GetString(typeof(Evaluator), "Invalid number: {0}", item.Value));
                            }
                            break;

                        case TokenType.UnaryOperator:
                            if (stack.Count < 1) {
                                throw new EvaluateException(Global.GetString(typeof(Evaluator), "Unary operator without operand: {0}", item.Value));
                            }

                            // The operand is popped and replaced by the operator's result, so the
                            // stack size stays the same.
                            object[] unary_args = new object[] {
								stack[stack.Count - 1]
							};
                            stack.RemoveAt(stack.Count - 1);
                            stack.Add(operatorEvaluationEvent(tag, item.Value, unary_args));
                            break;

                        case TokenType.BinaryOperator:
                            if (stack.Count < 2) {
                                throw new EvaluateException(Global.GetString(typeof(Evaluator), "Binary operator without operand: {0}", item.Value));
                            }
                            // The deeper entry is the left operand, so "8 2 /" passes [8, 2] and
                            // yields 4.
                            object[] binary_args = new object[] {
								stack[stack.Count - 2],
								stack[stack.Count - 1]
							};
                            stack.RemoveAt(stack.Count - 1);
                            stack.RemoveAt(stack.Count - 1);
                            stack.Add(operatorEvaluationEvent(tag, item.Value, binary_args));
                            break;
                    }
                }
                // Exactly one value must remain; "1 2" with no operator leaves two and is
                // rejected.
                if (stack.Count != 1) {
                    throw new EvaluationException(Global.GetString(typeof(Evaluator), "Unexpected operands after end of expression"));
                }
                return (stack[0]);
            }
catch (Exception e) {
                if (e is EvaluationException)
                    throw;
                throw new EvaluationException(tokenizer, e);
            }
        }
    }
}
