/*
 * Holds a connection identifier and a list of schema names. A copy constructor sits behind Clone,
 * and serialization is handed to Global's custom serializer and deserializer.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Torritix.Toad.SmartGrid.Model
{
	[Serializable]
	public class SmartGridConnection : ISerializable, ICloneable {
		private string connectionIdentifier;
		private string[] schemas;

		public string ConnectionIdentifier {
			get {
				return connectionIdentifier;
			}
			set {
				connectionIdentifier = value;
			}
		}

		public string[] Schemas {
			get {
				return schemas;
			}
			set {
				schemas = value;
			}
		}

		public SmartGridConnection() {
		}

		/// <summary>
		/// Gives the clone its own schemas array, so replacing its elements leaves the original
		/// alone; a null array stays null.
		/// </summary>
		private SmartGridConnection(SmartGridConnection other) {
			connectionIdentifier = other.connectionIdentifier;
			if (other.schemas != null) {
				schemas = new string[other.schemas.Length];
				Array.Copy(other.schemas, schemas, other.schemas.Length);
			}
		}
		
		public SmartGridConnection(SerializationInfo info, StreamingContext context) {
			Global.CustomDeserializer(this, info, context);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			Global.CustomSerializer(this, info, context);
		}

		/// <summary>
		/// Gives "(none)" for no schemas and the bare name for one; for more, it fills "({0}) {1}"
		/// with the count and the comma-joined names, as in three schemas a, b, c.
		/// </summary>
		public override string ToString() {
			if (schemas == null || schemas.Length == 0) {
				return Global.GetString(typeof(SmartGridConnection), "(none)");
			} else if (schemas.Length == 1) {
				return schemas[0];
			} else {
				return Global.GetString(typeof(SmartGridConnection), "({0}) {1}", schemas.Length, string.Join(", ", schemas));
			}
		}

		public object Clone() {
			return new SmartGridConnection(this);
		}
	}
}
