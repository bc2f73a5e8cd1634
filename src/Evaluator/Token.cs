namespace Torritix.Toad.SmartGrid.Evaluator
{
	/// <summary>
	/// One piece of an expression. The evaluator fixes an operator's arity with SetTokenType,
	/// marks a group opener with the closer it waits for in GroupEnd, and stores its Precedence.
	/// </summary>
	public class Token {
		private string value;
		private TokenType type;
		private string groupEnd;
		private int precedence;

		public Token(string value, TokenType type) {
			this.value = value;
			this.type = type;
		}

		public string Value {
			get {
				return value;
			}
		}

		public TokenType Type {
			get {
				return type;
			}
		}

		public void SetTokenType(TokenType type) {
			this.type = type;
		}

		public string GroupEnd {
			get {
				return groupEnd;
			}
			set {
				groupEnd = value;
			}
		}

		public int Precedence {
			get {
				return precedence;
			}
			set {
				precedence = value;
			}
		}

		public override string ToString() {
			return value;
		}
	}
}
