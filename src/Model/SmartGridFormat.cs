/*
 * Describes one conditional cell format: the colors, severity and message applied when a rule
 * holds. In simple mode the rule is built from CellsColumns, Condition and Value; otherwise
 * CustomRule is used as written. FormatEvaluator yields the rule text and FormatDescription a
 * readable form. IsValid and ErrorMessage carry a validation result assigned through their
 * properties.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Drawing;

using Torritix.Toad.SmartGrid.Evaluator;

namespace Torritix.Toad.SmartGrid.Model
{
	[Serializable]
	public class SmartGridFormat : ISerializable, ICloneable {
		private string formatEvaluator;
		private Color foregroundColor;
		private Color backgroundColor;
		private SmartGridSeverity severity;
		private string message;
		private string[] formatColumns;
		private string[] cellsColumns;
		private string condition;
		private string value;
		private string customRule;
		private bool isSimple;

		private bool isValid = true;
		private string errorMessage;

		/// <summary>
		/// Simple mode joins one comparison per column with " AND " and no spaces around the
		/// condition. Columns A and B, Condition "&gt;" and Value "5" give "A&gt;5 AND B&gt;5";
		/// with no columns the placeholder yields "column &gt;5".
		/// </summary>
		public string FormatEvaluator {
			get {
				if (isSimple) {
					string rule = string.Empty;
					foreach (string column in CellsColumns) {
						if (!string.IsNullOrEmpty(rule)) rule += " AND ";
						rule = rule + column + Condition + Value;
					}
					if (string.IsNullOrEmpty(rule)) rule = "column " + Condition + Value;
					return rule;
				} else {
					return customRule;
				}
			}
		}

		public Color ForegroundColor {
			get {
				return foregroundColor;
			}
			set {
				foregroundColor = value;
			}
		}
		
		public Color BackgroundColor {
			get {
				return backgroundColor;
			}
			set {
				backgroundColor = value;
			}
		}
		
		public SmartGridSeverity Severity {
			get {
				return severity;
			}
			set {
				severity = value;
			}
		}
		
		public string Message {
			get {
				return message;
			}
			set {
				message = value;
			}
		}

		public string Condition {
			get {
				return condition;
			}
			set {
				condition = value;
			}
		}

		public string Value {
			get {
				return value;
			}
			set {
				this.value = value;
			}
		}

		public string CustomRule {
			get {
				return customRule;
			}
			set {
				customRule = value;
			}
		}

		public bool IsSimple {
			get {
				return isSimple;
			}
			set {
				isSimple = value;
			}
		}

		public bool IsValid {
			get {
				return isValid;
			}
			set {
				isValid = value;
			}
		}

		/// <summary>
		/// Reads as empty while IsValid is true, whatever text is stored.
		/// </summary>
		public string ErrorMessage {
			get {
				if (IsValid) return string.Empty;
				return errorMessage;
			}
			set {
				errorMessage = value;
			}
		}
		
		/// <summary>
		/// Never returns null, so callers may loop without a check, even though the stored field
		/// can be null.
		/// </summary>
		public string[] CellsColumns {
			get {
				if (cellsColumns == null) {
					return new string[0];
				}
				return cellsColumns;
			}
			set {
				cellsColumns = value;
			}
		}
		
		public string[] FormatColumns {
			get {
				return formatColumns;
			}
			set {
				formatColumns = value;
			}
		}

		/// <summary>
		/// New formats start in simple mode.
		/// </summary>
		public SmartGridFormat() {
			isSimple = true;
		}

		public SmartGridFormat(SerializationInfo info, StreamingContext context) {
			Global.CustomDeserializer(this, info, context);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			Global.CustomSerializer(this, info, context);
		}

		/// <summary>
		/// Copies field by field. The column arrays are shared with the original, and the
		/// validation state is not copied, so a clone starts valid with no error message.
		/// </summary>
		private SmartGridFormat(SmartGridFormat other) {
			formatEvaluator = other.formatEvaluator;
			foregroundColor = other.foregroundColor;
			backgroundColor = other.backgroundColor;
			severity = other.severity;
			message = other.message;
			condition = other.condition;
			value = other.value;
			customRule = other.customRule;
			cellsColumns = other.cellsColumns;
			formatColumns = other.formatColumns;
			isSimple = other.isSimple;
		}

		public object Clone() {
			return new SmartGridFormat(this);
		}
		
		/// <summary>
		/// Simple mode with columns A and B, "&gt;" and "5" gives "A, B &gt; 5"; no columns and no
		/// condition give "(none)", and no columns alone give "column &gt; 5". A null column field,
		/// unlike the property, falls back to CustomRule as non-simple mode does.
		/// </summary>
		public string FormatDescription() {
			StringBuilder desc = new StringBuilder();
			if (IsSimple) {
				if (cellsColumns != null) {
					if (cellsColumns.Length == 0 && string.IsNullOrEmpty(this.Condition)) return Global.GetString(typeof(SmartGridQuery), "(none)");
					if (cellsColumns.Length == 0) {
						desc.Append("column");
					} else {
						foreach (string column in cellsColumns) {
							if (desc.Length > 0) desc.Append(", ");
							desc.Append(column);
						}
					}
					desc.Append(" ");
					desc.Append(this.Condition);
					desc.Append(" ");
					desc.Append(this.Value);
				} else {
					return this.CustomRule;
				}
			} else {
				return this.CustomRule;
			}
			if (desc.Length == 0) return Global.GetString(typeof(SmartGridQuery), "(none)");
			return desc.ToString();
		}
	}
}
