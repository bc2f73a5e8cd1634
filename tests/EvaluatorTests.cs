/*
 * Exercises the Evaluator expression language and DefaultTokenizer directly, without touching the
 * host form. Eval creates a fresh evaluator for every call, and its identifier handler resolves
 * only x, throwing for any other name. The tests cover number results and operator precedence,
 * culture-independent number parsing, arrays and IN, handling of nulls, error messages and the
 * tokenizer's quoting and line counting. Membership of the "host" collection keeps these tests
 * from running in parallel with the other host tests.
 */
using System;
using System.Globalization;
using System.Threading;
using Torritix.Toad.SmartGrid.Evaluator;
using Xunit;

namespace Tests
{
	[Collection("host")]
	public class EvaluatorTests
	{
		private static object Eval(string expression, object x = null)
		{
			Evaluator evaluator = new Evaluator();
			// Any name other than x throws InvalidOperationException through a throw expression,
			// so a test fails at once if an expression reads an unexpected identifier.
			evaluator.SetIdentifierEvaluationHandler((tag, name) => name == "x" ? x : throw new InvalidOperationException(name));
			return evaluator.Evaluate(expression);
		}

		[Fact]
		public void ArithmeticPrecedenceAndComparison()
		{
			// Numeric results come back as double, and multiplication binds tighter than addition:
			// 1 + 2 * 3 gives 7.0.
			Assert.Equal(7.0, Eval("1 + 2 * 3"));
			Assert.Equal(9.0, Eval("(1 + 2) * 3"));
			// Subtraction groups from the left: (5 - 3) - 2 gives 0, where grouping from the right
			// would give 4.
			Assert.Equal(0.0, Eval("5 - 3 - 2"));
			Assert.Equal(3.0, Eval("-2 + 5"));
			// The & operator yields an int. It works on 5.9 as 5, since 101 & 011 gives 1, whereas
			// rounding up to 6 would give 2.
			Assert.Equal(1, Eval("5.9 & 3"));
			Assert.Equal(true, Eval("x = 5", 5));
			Assert.Equal(true, Eval("1 < 2 AND 'b' >= 'a' or 1 = 2"));
			Assert.Equal(true, Eval("!(1 = 2)"));
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// Under de-DE the comma is the decimal separator, yet "1.5" must still read as 1.5,
			// and a decimal 1.5 from x must still multiply to the double 3.0. The finally block
			// restores the thread's culture even when an assertion fails.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Assert.Equal(2.5, Eval("1.5 + 1"));
				Assert.Equal(3.0, Eval("x * 2", 1.5m));
			}
			finally { Thread.CurrentThread.CurrentCulture = culture; }
		}

		[Fact]
		public void ArraysAndIn()
		{
			// IN accepts both a bracketed and a parenthesised list, and indexing counts from zero,
			// so [3,4][1] gives 4.0.
			Assert.Equal(true, Eval("1 IN [1, 2]"));
			Assert.Equal(false, Eval("3 in [1, 2]"));
			Assert.Equal(true, Eval("'b' IN ('a', 'b')"));
			Assert.Equal(4.0, Eval("[3,4][1]"));
			Assert.Equal(true, Eval("x IN (1, 2)", 2));
		}

		[Fact]
		public void NullsJoinAndCompare()
		{
			// With x null, concatenation treats it as empty, and both = and <> against 1 give
			// false. x = x still gives true for both null and DBNull, arithmetic gives null, and
			// AND with null gives false.
			Assert.Equal("ab", Eval("'a' || 'b'"));
			Assert.Equal("a", Eval("x || 'a'"));
			Assert.Equal(false, Eval("x = 1"));
			Assert.Equal(false, Eval("x <> 1"));
			Assert.Equal(true, Eval("x = x"));
			Assert.Equal(true, Eval("x = x", DBNull.Value));
			Assert.Null(Eval("x + 1"));
			Assert.Equal(false, Eval("x AND 1 = 1"));
		}

		[Theory]
		[InlineData("(1 + 2", "Mismatching parenthesis")]
		[InlineData("1 2", "Unexpected operands")]
		[InlineData("'abc", "Mismatched string quote")]
		[InlineData("1 AND 2", "non bool value")]
		[InlineData("1 $ 2", "Invalid operator")]
		[InlineData("1 +", "without operand")]
		public void ErrorsAreEvaluationExceptions(string expression, string message)
		{
			EvaluationException error = Assert.Throws<EvaluationException>(() => Eval(expression));
			Assert.Contains(message, error.Message);
		}

		[Fact]
		public void IdentifierWithoutHandlerFails()
		{
			// An evaluator with no identifier handler must fail on any name with
			// EvaluationException.
			Assert.Throws<EvaluationException>(() => new Evaluator().Evaluate("name = 1"));
		}

		[Fact]
		public void TokenizerReadsQuotesWordsAndLines()
		{
			// Reading >= consumes the newline, so Line is 2 by then. A doubled single quote inside
			// a literal gives one quote, and double quotes make a single identifier that may
			// contain spaces. A number with an exponent keeps its text unchanged, and the
			// tokenizer returns null at the end of the input.
			DefaultTokenizer tokenizer = new DefaultTokenizer("ORDER\n  >= 'it''s' \"a b\" 1.5e3");
			Token token = tokenizer.NextToken();
			Assert.Equal(TokenType.Identifier, token.Type);
			Assert.Equal("ORDER", token.Value);
			Assert.Equal(">=", tokenizer.NextToken().Value);
			Assert.Equal(2, tokenizer.Line);
			token = tokenizer.NextToken();
			Assert.Equal(TokenType.Literal, token.Type);
			Assert.Equal("it's", token.Value);
			token = tokenizer.NextToken();
			Assert.Equal(TokenType.Identifier, token.Type);
			Assert.Equal("a b", token.Value);
			token = tokenizer.NextToken();
			Assert.Equal(TokenType.Number, token.Type);
			Assert.Equal("1.5e3", token.Value);
			Assert.Null(tokenizer.NextToken());

			// With SqlIdentifiers set, "2e" splits into 2 and e, since no digits follow the e, and
			// square brackets quote an identifier that contains a space.
			tokenizer = new DefaultTokenizer("2e [a b]") { SqlIdentifiers = true };
			Assert.Equal("2", tokenizer.NextToken().Value);
			Assert.Equal("e", tokenizer.NextToken().Value);
			Assert.Equal("a b", tokenizer.NextToken().Value);
		}
	}
}
