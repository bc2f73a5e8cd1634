/*
 * Declares a token stream that also reports its current offset, line and column; TokenType names
 * the token kinds.
 */
namespace Torritix.Toad.SmartGrid.Evaluator
{
	public enum TokenType {
		Operator,
		Literal,
		Identifier,
		Number,
		UnaryOperator,
		BinaryOperator
	};

	public interface ITokenizer {
		Token NextToken();
		int Offset { get; }
		int Line { get; }
		int Column { get; }
	}
}
