using System;
using System.Collections;

namespace Torritix.Toad.SmartGrid.Evaluator
{
	/// <summary>
	/// The list that "," builds and "[...]" wraps. Value gives the items as an array, and Index
	/// gives one item by its position, so "[3,4][1]" is 4.
	/// </summary>
	public class SimpleArrayValue : IEvaluatorValue {
		private ArrayList array = new ArrayList();

		public ArrayList Array {
			get {
				return array;
			}
		}

		public void Add(object item) {
			array.Add(item);
		}

		public object Evaluate(params object[] values) {
			throw new EvaluationException(Global.GetString(typeof(SimpleArrayValue), "An array is not a function"));
		}

		public object Index(object item) {
			return array[Convert.ToInt32(item)];
		}

		public object Value {
			get {
				return array.ToArray();
			}
		}

		public IdentifierType Type {
			get {
				return IdentifierType.Array;
			}
		}
	}
}
