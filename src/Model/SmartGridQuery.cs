/*
 * A named saved query: its per-database versions, conditional formats, grouping and hidden
 * columns. Array properties read null as empty. Clone copies deeply through each version's and
 * format's own Clone. Two description methods summarise the alarms the formats raise and the query
 * text to show.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.Toad.SmartGrid.Model
{
	[Serializable]
	public class SmartGridQuery : ISerializable, ICloneable {
		private string name;
		private SmartGridVersion[] versions;
		private SmartGridFormat[] formats;
		private string[] grouping;
		private string[] hideColumns;

		public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
		}

		/// <summary>
		/// Like the other array getters here, returns a new empty array when unset; otherwise
		/// callers get the stored array itself, so editing it changes the query.
		/// </summary>
		public SmartGridVersion[] Versions {
			get {
				if (versions == null) {
					return new SmartGridVersion[0];
				}
				return versions;
			}
			set {
				versions = value;
			}
		}

		public SmartGridFormat[] Formats {
			get {
				if (formats == null) {
					return new SmartGridFormat[0];
				}
				return formats;
			}
			set {
				formats = value;
			}
		}

		public string[] Grouping {
			get {
				if (grouping == null) {
					return new string[0];
				}
				return grouping;
			}
			set {
				grouping = value;
			}
		}

		public string[] HideColumns {
			get {
				if (hideColumns == null) {
					return new string[0];
				}
				return hideColumns;
			}
			set {
				hideColumns = value;
			}
		}

		public SmartGridQuery() {
		}

		public SmartGridQuery(SerializationInfo info, StreamingContext context) {
			Global.CustomDeserializer(this, info, context);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			Global.CustomSerializer(this, info, context);
		}

		/// <summary>
		/// Gives the clone its own arrays: versions and formats are cloned element by element,
		/// while strings keep the same instances since they are immutable.
		/// </summary>
		private SmartGridQuery(SmartGridQuery other) {
			if (other.versions != null) {
				versions = new SmartGridVersion[other.versions.Length];
				for (int i = 0; i < other.versions.Length; i++) {
					versions[i] = (SmartGridVersion) other.versions[i].Clone();
				}
			}
			if (other.formats != null) {
				formats = new SmartGridFormat[other.formats.Length];
				for (int i = 0; i < other.formats.Length; i++) {
					formats[i] = (SmartGridFormat) other.formats[i].Clone();
				}
			}
			if (other.hideColumns != null) {
				hideColumns = new string[other.hideColumns.Length];
				for (int i = 0; i < other.hideColumns.Length; i++) {
					hideColumns[i] = (string) other.hideColumns[i].Clone();
				}
			}
			if (other.grouping != null) {
				grouping = new string[other.grouping.Length];
				for (int i = 0; i < other.grouping.Length; i++) {
					grouping[i] = (string) other.grouping[i].Clone();
				}
			}
			name = other.name;
		}

		/// <summary>
		/// Lists, comma-separated, each format's message, or the localized severity name when the
		/// message is empty and the severity is not None. One format with message "Low disk" and
		/// one with only Error give "Low disk" plus the text for Error. An empty result becomes
		/// "(none)".
		/// </summary>
		public string AlarmDescription() {
			System.Text.StringBuilder desc = new System.Text.StringBuilder();
			if (formats != null) {
				foreach (SmartGridFormat format in formats) {
					if (!string.IsNullOrEmpty(format.Message)) {
						if (desc.Length > 0) desc.Append(", ");
						desc.Append(format.Message);
					} else if (format.Severity != SmartGridSeverity.None) {
						if (desc.Length > 0) desc.Append(", ");
						switch (format.Severity) {
							case SmartGridSeverity.Error:
								desc.Append(Global.GetString(typeof(SmartGridQuery), "Error"));
								break;
							case SmartGridSeverity.Fatal:
								desc.Append(Global.GetString(typeof(SmartGridQuery), "Fatal"));
								break;
							case SmartGridSeverity.Info:
								desc.Append(Global.GetString(typeof(SmartGridQuery), "Info"));
								break;
							case SmartGridSeverity.Normal:
								desc.Append(Global.GetString(typeof(SmartGridQuery), "Normal"));
								break;
							case SmartGridSeverity.Warning:
								desc.Append(Global.GetString(typeof(SmartGridQuery), "Warning"));
								break;
						}
					}
				}
			}
			if (desc.Length == 0) {
				return Global.GetString(typeof(SmartGridQuery), "(none)");
			}
			return desc.ToString();
		}

		/// <summary>
		/// Chooses the query of the last version with no connection type, and failing that the
		/// first non-null query among all versions. Line breaks are removed and whitespace runs
		/// become one space; the result is null when there are no versions.
		/// </summary>
		public string QueryDescription() {
			string query = null;
			if (versions != null) {
				foreach (SmartGridVersion ver in versions) {
					if (ver.VersionConnectionType == null) {
						query = ver.Query;
					}
				}
				foreach (SmartGridVersion ver in versions) {
					if (query == null) query = ver.Query;
				}
			}
			if (!string.IsNullOrEmpty(query)) query = query.Replace("\r\n", "");
			if (!string.IsNullOrEmpty(query)) query = System.Text.RegularExpressions.Regex.Replace(query, @"\s+", " ");
			return query;
		}

		public object Clone() {
			return new SmartGridQuery(this);
		}
	}
}
