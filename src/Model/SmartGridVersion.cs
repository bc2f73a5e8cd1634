/*
 * Describes one variant of a query: the connection type and database version range it applies to,
 * an optional check query with an expression, and the query text itself. Valid decides whether the
 * variant fits a live connection by testing type, then range, then the check. Sorting groups by
 * connection type and orders by minimum version. A major version of int.MaxValue marks a bound as
 * unset throughout.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Data;

using Torritix.Toad.Interface;
using Torritix.Toad.SmartGrid.Evaluator;

namespace Torritix.Toad.SmartGrid.Model
{
	[Serializable]
	public class SmartGridVersion : ISerializable, IComparable, ICloneable {
		private string versionConnectionType;
		/// <summary>
		/// A major of int.MaxValue means no bound; Valid and ToString test for it.
		/// </summary>
		private Version versionMinimumVersion = new Version(int.MaxValue, int.MaxValue);
		private Version versionMaximumVersion = new Version(int.MaxValue, int.MaxValue);
		private string versionQuery;
		private string versionQueryEvaluation;
		private string query;

		public string VersionConnectionType {
			get {
				return versionConnectionType;
			}
			set {
				versionConnectionType = value;
			}
		}

		public Version VersionMinimumVersion {
			get {
				return versionMinimumVersion;
			}
			set {
				versionMinimumVersion = value;
			}
		}

		public Version VersionMaximumVersion {
			get {
				return versionMaximumVersion;
			}
			set {
				versionMaximumVersion = value;
			}
		}

		public string VersionQuery {
			get {
				return versionQuery;
			}
			set {
				versionQuery = value;
			}
		}

		public string VersionQueryEvaluation {
			get {
				return versionQueryEvaluation;
			}
			set {
				versionQueryEvaluation = value;
			}
		}

		public string Query {
			get {
				return query;
			}
			set {
				query = value;
			}
		}

		public SmartGridVersion() {
		}

		/// <summary>
		/// Checks in order: connection type (null or "Any" accept every type), minimum inclusive,
		/// maximum exclusive, then the custom check. Range 10.0 to 12.0 accepts 10.0 and 11.2 but
		/// rejects 12.0.
		/// </summary>
		public bool Valid(IToadConnection connection, IDbConnection dbConnection, string schema) {
			if (VersionConnectionType != null && VersionConnectionType != "Any" && connection.ConnectionType != VersionConnectionType) return false;
			if (VersionMinimumVersion.Major != int.MaxValue && connection.DatabaseVersion.CompareTo(VersionMinimumVersion) < 0) return false;
			if (VersionMaximumVersion.Major != int.MaxValue && connection.DatabaseVersion.CompareTo(VersionMaximumVersion) >= 0) return false;
			if (!string.IsNullOrEmpty(VersionQuery) && !string.IsNullOrEmpty(VersionQueryEvaluation)) {
				// The command is used to make the three parameters, which are handed to
				// connection.Query along with the check query.
				using (IDbCommand cmd = dbConnection.CreateCommand()) {
					IDataParameter schemaParameter = connection.CreateParameter(cmd, "schema");
					schemaParameter.DbType = DbType.String;
					schemaParameter.Value = schema;
					IDataParameter connectionParameter = connection.CreateParameter(cmd, "connection");
					connectionParameter.DbType = DbType.String;
					connectionParameter.Value = connection.Name;
					IDataParameter nowParameter = connection.CreateParameter(cmd, "now");
					nowParameter.DbType = DbType.DateTime;
					nowParameter.Value = DateTime.Now;
					using (IDataReader reader = connection.Query(dbConnection, VersionQuery, schemaParameter, connectionParameter, nowParameter)) {
						// An empty result rejects the variant.
						if (!reader.Read()) return false;
						Evaluator.Evaluator evaluator = new Evaluator.Evaluator();
						// The handler reads the current row, so it must run while the reader is
						// open; the using block keeps it open until Evaluate returns.
						evaluator.SetIdentifierEvaluationHandler(delegate(object tag, string identifier) {
							if (identifier == "schema") return schema;
							if (identifier == "connection") return connection.Name;
							if (identifier == "column") {
								return Global.ConvertToSystemObject(reader[0]);
							}
							// map "COLUMN_n" to the n-th column
							Match m = findFixed.Match(identifier);
							if (m.Success) {
								// Numbers are 1-based, so COLUMN_2 reads reader[1].
								return Global.ConvertToSystemObject(reader[int.Parse(m.Groups[1].Value) - 1]);
							}
							// Any other name is looked up as a column name in the row.
							return Global.ConvertToSystemObject(reader[identifier]);
						});
						object value = evaluator.Evaluate(new DefaultTokenizer(VersionQueryEvaluation));
						// Only a boolean false rejects; any other result, including non-boolean
						// values, accepts.
						if (value is bool && !((bool)value)) return false;
					}
				}
			}
			return true;
		}

		public SmartGridVersion(SerializationInfo info, StreamingContext context) {
			Global.CustomDeserializer(this, info, context);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			Global.CustomSerializer(this, info, context);
		}

		/// <summary>
		/// The same connection type (null matching null) compares minimum versions. Different types
		/// compare as strings with null read as empty, so variants without a type come first. An
		/// argument of another type throws on the cast.
		/// </summary>
		int IComparable.CompareTo(object obj) {
			SmartGridVersion other = (SmartGridVersion) obj;
			if (other.VersionConnectionType == VersionConnectionType) {
				return VersionMinimumVersion.CompareTo(other.VersionMinimumVersion);
			}
			return (VersionConnectionType ?? string.Empty).CompareTo(other.VersionConnectionType ?? string.Empty);
		}

		/// <summary>
		/// System.Version is immutable, so sharing the bounds is enough.
		/// </summary>
		private SmartGridVersion(SmartGridVersion other) {
			versionConnectionType = other.versionConnectionType;
			versionMinimumVersion = other.versionMinimumVersion;
			versionMaximumVersion = other.versionMaximumVersion;
			versionQuery = other.versionQuery;
			versionQueryEvaluation = other.versionQueryEvaluation;
			query = other.query;
		}

		/// <summary>
		/// Ignores case, so "Column_3" matches too; the captured digits become the 1-based column
		/// number.
		/// </summary>
		static Regex findFixed = new Regex(@"^column_([0-9]+)$", RegexOptions.IgnoreCase);

		/// <summary>
		/// For a type X, builds "X 10.0-12.0" when both bounds are set, "X 10.0" with only the
		/// minimum, and "X &lt; 12.0" with only the maximum. It then adds " Custom: " and the check
		/// query when both check fields are set.
		/// </summary>
		public override string ToString() {
			StringBuilder desc = new StringBuilder();
			if (VersionConnectionType != null) {
				desc.Append(VersionConnectionType);
			}
			if (VersionMinimumVersion.Major != int.MaxValue) {
				if (VersionMaximumVersion.Major != int.MaxValue) {
					desc.AppendFormat(" {0}-{1}", VersionMinimumVersion, VersionMaximumVersion);
				} else {
					desc.AppendFormat(" {0}", VersionMinimumVersion);
				}
			} else if (VersionMaximumVersion.Major != int.MaxValue) {
				desc.AppendFormat(" < {0}", VersionMaximumVersion);
			}
			if (!string.IsNullOrEmpty(VersionQuery) && !string.IsNullOrEmpty(VersionQueryEvaluation)) {
				desc.AppendFormat(" Custom: {0}", VersionQuery);
			}
			return desc.ToString();
		}

		public object Clone() {
			return new SmartGridVersion(this);
		}

	}
}
