/*
 * Records one finding: a severity and message tied to a query, connection and schema. Equality and
 * hashing compare the connection by identifier, the query by reference and the remaining fields by
 * value. Sorting puts the most severe errors first.
 */
using System;
using System.Runtime.Serialization;

using Torritix.Toad.SmartGrid.Evaluator;

namespace Torritix.Toad.SmartGrid.Model
{
	[Serializable]
	public class SmartGridError : ISerializable, IComparable {
		private SmartGridSeverity severity;
		private SmartGridQuery query;
		private SmartGridConnection connection;
		private string schema;
		private string message;

		public SmartGridSeverity Severity {
			get {
				return severity;
			}
			set {
				severity = value;
			}
		}

		public SmartGridQuery Query {
			get {
				return query;
			}
			set {
				query = value;
			}
		}

		public string Schema {
			get {
				return schema;
			}
			set {
				schema = value;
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

		public SmartGridConnection Connection {
			get {
				return connection;
			}
			set {
				connection = value;
			}
		}

		public SmartGridError() {
		}

		public SmartGridError(SerializationInfo info, StreamingContext context) {
			Global.CustomDeserializer(this, info, context);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			Global.CustomSerializer(this, info, context);
		}

		/// <summary>
		/// Built from the same fields Equals compares, so equal errors hash alike; the severity
		/// adds its enum name to the string.
		/// </summary>
		override public int GetHashCode() {
			string h = (connection != null ? connection.ConnectionIdentifier : "") + (Message ?? string.Empty) + Schema + Severity;
			int hash = h.GetHashCode();
			return hash + (query != null ? query.GetHashCode() : 0);
		}

		override public bool Equals(object obj) {
			SmartGridError err = obj as SmartGridError;
			if (err == null) return false;
			if (err.Connection == null && connection != null) return false;
			if (connection == null && err.connection != null) return false;
			// Two null connections count as equal; otherwise only the identifiers are compared.
			if (connection != null && err.Connection != null &&
				connection.ConnectionIdentifier != err.connection.ConnectionIdentifier) return false;
			// Query uses reference comparison, since SmartGridQuery overrides neither Equals nor
			// ==.
			if (Message != err.Message || Severity != err.Severity ||
				query != err.Query || schema != err.schema) return false;
			return true;
		}

		/// <summary>
		/// Descending by severity: comparing a Warning (3) to an Error (4) gives 4 - 3 = 1, so the
		/// Warning sorts after. An argument of another type throws on the cast.
		/// </summary>
		public int CompareTo(object obj) {
			SmartGridError err = (SmartGridError) obj;
			return err.Severity - Severity;
		}
	}
}
