/*
 * Declares a value that an evaluator identifier resolves to, which can be called, indexed or read,
 * with IdentifierType telling which.
 */
namespace Torritix.Toad.SmartGrid.Evaluator
{
	public enum IdentifierType {
		Function,
		Map,
		Array,
		Value
	}
	
	public interface IEvaluatorValue {
		object Evaluate(params object[] values);

		object Index(object item);

		object Value {get;}

		IdentifierType Type {get;}
	}
}
