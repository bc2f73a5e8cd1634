// Stand-in for the host program's plug-in API (Torritix.Toad.Interface): only the types and
// members the plug-in calls. The host program (stubs/Host) implements it.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Quest.FastData;

namespace Torritix.Toad.Interface
{
	public static class PluginInterface
	{
		public static IPluginImplementation Implementation { get; set; }
	}

	public interface IPluginImplementation
	{
		IToadConnection[] AvailableConnections { get; }
		bool InvokeRequired { get; }
		void BeginInvoke(MethodInvoker method);
		void BeginInvoke(Delegate method);
		string GetString(Type type, string id, params object[] args);
		string[] GetConnectionTypes();
		IBackgroundProcess CreateBackgroundProcess();
		ISqlEditorControl CreateSqlEditorControl();
		IGridControl CreateBandedViewControl();
		IDocumentControl CreateDocumentControl(Type type);
		void HandleException(Exception exception, bool showMessage);
		void ShowHelpTopic(string topic);
	}

	public interface IToadConnection
	{
		string Identifier { get; }
		string Name { get; }
		string[] ParentGroups { get; }
		string ConnectionType { get; }
		string SchemaLabel { get; }
		string DefaultSchema { get; }
		Version DatabaseVersion { get; }
		Image Image { get; }
		Image CategoryImage { get; }
		IDbConnection GetConnection();
		IDbConnection GetTemporaryConnection();
		void ReleaseConnection(IDbConnection connection);
		void Close();
		string[] GetSchemaList(bool refresh);
		void ChangeSchema(IDbConnection connection, string schema);
		IDataParameter CreateParameter(IDbCommand command, string name);
		IDataReader Query(IDbConnection connection, string sql, params IDataParameter[] parameters);
		IFastDataAdapter Adapter(IDbConnection connection, string sql, IDataParameter[] parameters);
	}

	public interface IBackgroundProcess : IDisposable
	{
		event EventHandler Cancelled;
		bool CanCancel { get; set; }
		string Description { get; set; }
		int TotalSteps { get; set; }
		int FinishedSteps { get; set; }
	}

	public interface ISqlEditorControl
	{
		Control Control { get; }
		string Text { get; set; }
		bool IsModified { get; set; }
		IToadConnection Connection { get; set; }
		string SelectedSchema { get; set; }
	}

	public interface IGridControl
	{
		Control Control { get; }
		GridView GridView { get; }
		object DataSource { get; set; }
		IToadConnection ExportConnection { get; set; }
		PopupMenu CustomPopupMenu { get; }
		bool ShowNavigator { get; set; }
		bool ShowContextMenu { get; set; }
	}

	public interface IDocumentClient
	{
		void InitializeDocument(IDocumentControl document);
	}

	public interface IDocumentControl
	{
		Control Control { get; }
		Control ClientControl { get; }
		string Caption { get; set; }
		bool IsModified { get; set; }
		string FilterForSave { get; set; }
		bool SupportsFiles { get; set; }
		event EventHandler<DocumentActionArgs> InvokeAction;
		event EventHandler<DocumentActionQueryArgs> QueryAction;
		void ShowDocument();
	}

	public class DocumentActionArgs : EventArgs
	{
		public DocumentActionArgs(string operation, object argument)
		{
			Operation = operation;
			Argument = argument;
		}

		public string Operation { get; }
		public object Argument { get; }
	}

	public class DocumentActionQueryArgs : EventArgs
	{
		public DocumentActionQueryArgs(string operation)
		{
			Operation = operation;
		}

		public string Operation { get; }
		public bool Available { get; set; }
	}
}
