/*
 * Splits an expression string into tokens one at a time. NextToken skips whitespace, then
 * dispatches on the first character to string, quoted-identifier, number, or operator/identifier
 * scanning. Each of these consumes input through IncreasePos, so the line and column counters stay
 * in step. The operator set is compiled once in the constructor into a single anchored regex, and
 * identifiers fall back to a fixed regex. The tokenizer keeps mutable state (input, pos, lastPos),
 * so ReplaceLastToken must follow the NextToken whose text it overwrites.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace Torritix.Toad.SmartGrid.Evaluator
{
	public class DefaultTokenizer : ITokenizer {
		private Regex identifierRe = new Regex(@"^(?:(?:\@\@?[\p{L}\p{Nd}_]+)|(?:[\p{L}_][\p{L}\p{Nd}_]*))(?:\.[\p{L}\p{Nd}_]+)*",
						RegexOptions.IgnoreCase);
		private string input;
		private int pos;
		private int line;
		private int lastLinePos;
		private int lastPos;
		private bool sqlIdentifiers;
		private Regex operatorRe;

		public DefaultTokenizer(string input)
			: this(input, DefaultOperators) {
		}

		/// <summary>
		/// Builds one alternation, and a match takes the first alternative that fits, so longer
		/// operators must be listed before their prefixes, as "!=" before "!" and "||" before "|".
		/// </summary>
		public DefaultTokenizer(string input, StringCollection operators) {
			this.input = input;
			StringBuilder pattern = new StringBuilder();
			pattern.Append(@"^(?:");
			bool first = true;
			foreach (string op in operators) {
				bool needId = false;
				if (first) {
					first = false;
				} else {
					pattern.Append("|");
				}
				pattern.Append(@"(?:");
				foreach (char c in op) {
					// Symbol characters are backslash-escaped so "*" or "(" match literally; any
					// letter or digit marks the operator as word-like.
					if (!char.IsLetterOrDigit(c)) {
						pattern.Append(@"\");
					} else {
						needId = true;
					}
					pattern.Append(c);
				}
				// Word operators need a following non-identifier character or the end, so "AND"
				// matches in "a AND b" but not at the start of "ANDY".
				if (needId) pattern.Append(@"(?:(?=[^a-z0-9_])|$)");
				pattern.Append(@")");
			}
			pattern.Append(@")");

			operatorRe = new Regex(pattern.ToString(), RegexOptions.IgnoreCase);
			line = 1;
		}
		
		public static StringCollection DefaultOperators {
			get {
				return new StringCollection{
					"+", "-", "*", "/", "%", "(", ")", "||", "&", "|","[", "]", ",",
					"!=", "!", "AND", "OR", "IN", "=", ">=", "<=", "<>", ">", "<"
				};
			}
		}
		
		/// <summary>
		/// Advances pos and counts the newlines crossed. The one-step path tests the character
		/// being left; the longer path jumps from newline to newline, e.g. pos 0 and offset 5 over
		/// "ab\ncd" finds the newline at 2, moves to 3 with 2 left, and ends at 5 on the next line.
		/// </summary>
		private void IncreasePos(int offset) {
			if (offset == 1) {
				if (pos < input.Length && input[pos] == '\n') {
					line++;
					lastLinePos = pos;
				}
				pos++;
			} else {
				int nl = input.IndexOf('\n', pos, offset);
				while (nl >= 0) {
					offset = pos + offset - nl - 1;
					pos = nl + 1;
					line++;
					lastLinePos = nl;
					nl = input.IndexOf('\n', nl + 1, offset);
				}
				pos += offset;
			}
		}

		public bool SqlIdentifiers {
			get {
				return sqlIdentifiers;
			}
			set {
				sqlIdentifiers = value;
			}
		}
		
		/// <summary>
		/// Reads a single-quoted literal after its opening quote; a doubled quote stands for one
		/// quote, so 'it''s' yields it's. Throws if no closing quote remains.
		/// </summary>
		private Token StringToken() {
			StringBuilder sb = new StringBuilder();
			bool repeat;
			do {
				int end = input.IndexOf('\'', pos);
				if (end < 0) {
					throw new EvaluateException(Global.GetString(typeof(DefaultTokenizer), "Mismatched string quote: {0}", input.Substring(pos, Math.Min(10, input.Length - pos))));
				}
				sb.Append(input.Substring(pos, end - pos));
				IncreasePos(end - pos + 1);
				if (pos < input.Length && input[pos] == '\'') {
					sb.Append('\'');
					IncreasePos(1);
					repeat = true;
				} else {
					repeat = false;
				}
			} while (repeat);
			
			return new Token(sb.ToString(), TokenType.Literal);
		}
		
		/// <summary>
		/// Reads up to the given closing character with no escaping, so the identifier cannot
		/// contain that character.
		/// </summary>
		private Token IdentifierToken(char end) {
			StringBuilder value = new StringBuilder();
			int e = input.IndexOf(end, pos);
			if (e < 0) {
				throw new EvaluateException(Global.GetString(typeof(DefaultTokenizer), "Mismatched string quote at: {0}", input.Substring(pos, Math.Min(10, input.Length - pos))));
			}
			value.Append(input.Substring(pos, e - pos));
			IncreasePos(e - pos + 1);
			return new Token(value.ToString(), TokenType.Identifier);
		}
		
		/// <summary>
		/// Scans digits, at most one dot, more digits and an optional exponent; a lone "." comes
		/// back as a Literal since no digit was seen.
		/// </summary>
		private Token NumberToken() {
			StringBuilder value = new StringBuilder();
			bool number = false;
			while (pos < input.Length && char.IsNumber(input, pos)) {
				value.Append(input[pos]);
				number = true;
				IncreasePos(1);
			}
			if (pos < input.Length && input[pos] == '.') {
				value.Append(input[pos]);
				IncreasePos(1);
			}
			while (pos < input.Length && char.IsNumber(input, pos)) {
				number = true;
				value.Append(input[pos]);
				IncreasePos(1);
			}
			int exponentStart = pos;
			if (pos < input.Length && char.ToLower(input[pos]) == 'e') {
				value.Append(input[pos]);
				IncreasePos(1);
				if (pos < input.Length) {
					if (input[pos] == '-' || input[pos] == '+') {
						value.Append(input[pos]);
						IncreasePos(1);
					}
				}
				bool exponentDigits = false;
				while (pos < input.Length && char.IsNumber(input, pos)) {
					exponentDigits = true;
					value.Append(input[pos]);
					IncreasePos(1);
				}
				// Without exponent digits, the position and the value return to before the "e".
				if (!exponentDigits) {
					// E.g. "1.5e+" trims "e+" from the value and leaves pos on the "e" for the
					// next token.
					value.Length -= pos - exponentStart;
					pos = exponentStart; // without number, we failed
				}
			}
			if (number) {
				return new Token(value.ToString(), TokenType.Number);
			}
			return new Token(value.ToString(), TokenType.Literal);
		}
		
		private Token OperatorOrIdentifierToken() {
			Match m = operatorRe.Match(input.Substring(pos));
			if (m.Success) {
				IncreasePos(m.Length);
				return new Token(m.Value, TokenType.Operator);
			}
			m = identifierRe.Match(input.Substring(pos));
			if (m.Success) {
				IncreasePos(m.Length);
				return new Token(m.Value, TokenType.Identifier);
			}
			throw new EvaluateException(Global.GetString(typeof(DefaultTokenizer), "Invalid operator at: {0}", input.Substring(pos, Math.Min(10, input.Length - pos))));
		}
		
		/// <summary>
		/// Returns null once only whitespace remains.
		/// </summary>
		public Token NextToken() {
			while (pos < input.Length && char.IsWhiteSpace(input, pos)) IncreasePos(1);
			// Start of the token about to be read; ReplaceLastToken splices from here.
			lastPos = pos;
			if (pos >= input.Length) return null;
			char ch = input[pos];

			// SQLServer encodes identifier with rect brackets
			if (SqlIdentifiers && ch == '[') {
				// Checked ahead of the switch so that "[" opens a bracketed name rather than
				// becoming the "[" operator.
				IncreasePos(1);
				return IdentifierToken(']');
			}
			switch (ch) {
				case '\"':
				case '`':
					IncreasePos(1);
					return IdentifierToken(ch);
				case '\'':
					IncreasePos(1);
					return StringToken();
				default:
					// A leading dot counts as a number start, so ".5" is one Number token.
					if ((ch >= '0' && ch <= '9') || ch == '.') {
						return NumberToken();
					} else {
						return OperatorOrIdentifierToken();
					}
			}
		}
		
		/// <summary>
		/// Overwrites the text of the token just read and moves pos past the new text, so the next
		/// NextToken reads on from there; ToString then returns the edited input.
		/// </summary>
		public void ReplaceLastToken(string newValue) {
			input = input.Substring(0, lastPos) + newValue + input.Substring(pos);
			pos = lastPos + newValue.Length;
		}
		
		public int Offset {
			get {
				return pos;
			}
		}
		
		public int Line {
			get {
				return line;
			}
		}
		
		/// <summary>
		/// Counts from the index of the last newline, so the first character after a newline is
		/// column 1; before any newline it equals Offset.
		/// </summary>
		public int Column {
			get {
				return pos - lastLinePos;
			}
		}
		
		public override string ToString() {
			return input;
		}
	}
}
