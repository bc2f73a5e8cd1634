using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

namespace Torritix.Toad.SmartGrid.Model
{
	/// <summary>
	/// A query set: the connections with their schemas, the queries, whether the SQL is fully
	/// qualified, and a preview image of the grid. Saved as a .tsg file with the SoapFormatter.
	/// </summary>
	[Serializable]
	public class SmartGridModel : ISerializable {
		private SmartGridConnection[] connections;
		private SmartGridQuery[] queries;
		private bool isFullyQualified;
		private Image preview;

		public SmartGridConnection[] Connections {
			get {
				return connections;
			}
			set {
				connections = value;
			}
		}

		public SmartGridQuery[] Queries {
			get {
				return queries;
			}
			set {
				queries = value;
			}
		}

		public bool IsFullyQualified {
			get {
				return isFullyQualified;
			}
			set {
				isFullyQualified = value;
			}
		}

		public Image Preview {
			get {
				return preview;
			}
			set {
				preview = value;
			}
		}

		public SmartGridModel() {
		}

		public SmartGridModel(SerializationInfo info, StreamingContext context) {
			Global.CustomDeserializer(this, info, context);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			Global.CustomSerializer(this, info, context);
		}

		public static SmartGridModel LoadModel(string file) {
			using (Stream stream = File.OpenRead(file)) {
				return (SmartGridModel) new SoapFormatter().Deserialize(stream);
			}
		}
	}
}
