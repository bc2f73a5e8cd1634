/*
 * Drives a three-page wizard that builds a SmartGridModel. The welcome page chooses a sample
 * template, a saved .tsg file or a custom start; the server page chooses connections and their
 * schemas; the query page edits the list of queries. LoadModel fills the server tree from the
 * plugin's available connections and the query list from a model, and GetModel reads the checked
 * servers, their schemas and the queries back out. Each connection row keeps its IToadConnection
 * in Tag and a SmartGridConnection in the schema column, and that cell object is the state that
 * schema checks, default filling and GetModel all share. Schema names are fetched on a worker
 * thread and applied on the UI thread through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;

using Torritix.Toad.SmartGrid.Model;
using Torritix.Toad.Interface;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Drawing;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraWizard;
using Torritix.Toad.SmartGrid.Properties;
namespace Torritix.Toad.SmartGrid.Wizard
{
    public partial class SmartGridWizardForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The SmartGridConnection of the server whose schemas schemaList shows. UpdateSchemaList
        /// and ResetToDefaultSchema set it, and schemaList_AfterCheckNode writes the checked schema
        /// names into it, so it must point at the focused server's cell object before any schema
        /// check is handled.
        /// </summary>
        private SmartGridConnection currentSmartConnection;
        /// <summary>
        /// A template loaded when a sample file is focused on the welcome page, with its
        /// connections removed. It is applied and cleared in wizardControl_SelectedPageChanging,
        /// and cleared again whenever the template choice is cleared.
        /// </summary>
        private SmartGridModel templateModel;
        /// <summary>
        /// Taken from the first distinct connection whose SchemaLabel is not null, and used for
        /// captions and for the &lt;&lt;schemaLabel&gt;&gt; placeholder in the page labels.
        /// </summary>
        private string schemaLabel;

        /// <summary>
        /// Setting checkSelectSampleQuery raises the shared CheckedChanged handler, so the form
        /// opens in sample-template mode. LoadModel has to run before the two labels are formatted,
        /// because it is what sets schemaLabel. With the flags plural, useDefault and lowercase, a
        /// label of "Database" becomes "databases", and with no label the default "Schemas or
        /// Databases" becomes "schemas or databases".
        /// </summary>
        public SmartGridWizardForm(SmartGridModel model)
        {
            InitializeComponent();

            checkSelectSampleQuery.Checked = true;

            rgPickSchemas.SelectedIndex = 0;
            this.FormClosed += OnFormClosed;
            LoadModel(model);

            serversTopLabel.Text = FormatWithSchemaLabel(_serversLabel,true, true, true);
            schemasTopLabel.Text = FormatWithSchemaLabel(_schemasLabel, true, true, true);

        }

        /// <summary>
        /// The check-edit repository item is never bound to a column; DrawCheckBox only borrows its
        /// view info and painter to draw the select-all box in the schema column header.
        /// </summary>
        private void SmartGridWizardForm_Load(object sender, EventArgs e)
        {
            schemaHeaderCheckEdit = (RepositoryItemCheckEdit)schemaList.RepositoryItems.Add("CheckEdit");
        }

        /// <summary>
        /// Rebuilds the server tree and the query list from a model; a null model is replaced by an
        /// empty one. It runs from the constructor, after a .tsg file is picked and when a template
        /// is applied, and it does not clear schemaList. Because the first three images go into
        /// imageList first, indexes 0, 1 and 2 are the folder, smartgrid and connection icons used
        /// below.
        /// </summary>
        private void LoadModel(SmartGridModel model)
        {
            serverList.ClearNodes();
            queryList.ClearNodes();
            currentSmartConnection = null;
            if (model == null)
            {
                model = new SmartGridModel();
            }
            imageList.Images.Add(Torritix.Toad.SmartGrid.Properties.Resources.folder16);
            imageList.Images.Add(Torritix.Toad.SmartGrid.Properties.Resources.smartgrid16);
            imageList.Images.Add(Torritix.Toad.SmartGrid.Properties.Resources.connection16);

            imageListDatabases.Images.Add(Torritix.Toad.SmartGrid.Properties.Resources.database16);
            imageListDatabases.Images.Add(Torritix.Toad.SmartGrid.Properties.Resources.schema16);

            serverList.SelectImageList = imageList;
            schemaList.SelectImageList = imageListDatabases;

            // groups maps a "|"-joined folder path to its tree node, connectionIds maps saved
            // identifiers to their saved settings, and images maps each distinct connection Image
            // instance to its index in imageList.
            Dictionary<string, TreeListNode> groups = new Dictionary<string, TreeListNode>();
            Dictionary<string, SmartGridConnection> connectionIds = new Dictionary<string, SmartGridConnection>();
             Dictionary<Image, int> images = new Dictionary<Image, int>();

            rgPickSchemas.SelectedIndex = model.IsFullyQualified ? 0 : 1;

            // Saved connections are only looked up by identifier; a saved connection whose
            // identifier is not among the available connections never gets a row, so GetModel will
            // not return it.
            if (model.Connections != null)
            {
                foreach (SmartGridConnection connection in model.Connections)
                {
                    connectionIds[connection.ConnectionIdentifier] = connection;
                }
            }
            // The first pass finds the longest ParentGroups prefix shared by all distinct
            // connections, so that the tree does not repeat the same top folders. For
            // ["Prod","East"] and ["Prod","West","DC1"] the prefix starts as ["Prod","East"] and
            // is cut at index 1 where "East" differs from "West", leaving ["Prod"].
            IToadConnection[] connections = PluginInterface.Implementation.AvailableConnections;
            List<string> commonParents = null;
            {
                HashSet<string> seen = new HashSet<string>();
                foreach (IToadConnection connection in connections)
                {
                    if (seen.Contains(connection.Identifier))
                        continue;
                    seen.Add(connection.Identifier);

                    string[] parents = connection.ParentGroups;
                    // A connection with no groups at all means no prefix can be shared, so the
                    // search stops with an empty list.
                    if (parents == null  || parents.Length == 0)
                    {
                        commonParents = new List<string>();
                        break;
                    }

                    if (commonParents == null)
                    {
                        commonParents = new List<string>(parents);
                    }
                    else
                    {
                        // The prefix can never be longer than the current path; trimming it first
                        // also keeps parents[i] in range in the loop below.
                        if (commonParents.Count > parents.Length)
                        {
                            commonParents.RemoveRange(parents.Length, commonParents.Count - parents.Length);
                        }
                        for (int i = 0; i < commonParents.Count; i++)
                        {
                            if (commonParents[i] != parents[i])
                            {
                                commonParents.RemoveRange(i, commonParents.Count - i);
                                break;
                            }

                        }
                    }
                    // Short cut to save time.
                    if (commonParents.Count == 0)
                        break;
                }
                // Only reached when every connection was a duplicate or the list was empty.
                if (commonParents == null)
                    commonParents = new List<string>();
            }
            {
                // The second pass builds one row per distinct identifier, skipping duplicates
                // exactly as the first pass does.
                HashSet<string> seen = new HashSet<string>();
                bool allNullImages = true;
                foreach (IToadConnection connection in connections)
                {
                    if (seen.Contains(connection.Identifier))
                        continue;
                    if (this.schemaLabel == null)
                        this.schemaLabel = connection.SchemaLabel;
                    seen.Add(connection.Identifier);

                    string[] parents = connection.ParentGroups ?? new string[0];
                    StringBuilder groupKey = new StringBuilder();
                    TreeListNode parentNode = null;
                    Image image = connection.Image;
                    int imageIndex = -1;
                    // The same Image instance is added to imageList only once; imageIndex stays -1
                    // when the connection has no Image.
                    if (image != null && !images.TryGetValue(image, out imageIndex))
                    {
                        imageIndex = images[image] = this.imageList.Images.Count;
                        imageList.Images.Add(image);
                    }

                    // Folder nodes are created only for the groups below the shared prefix. The
                    // key holds the whole path, so with the example above the folders are keyed
                    // "East", "West" and "West|DC1", and same-named folders under different
                    // parents stay separate. When a connection's groups are exactly the prefix,
                    // parentNode stays null and its row is added at the root.
                    for (int i = commonParents.Count; i < parents.Length; i++)
                    {
                        if (groupKey.Length > 0)
                            groupKey.Append("|");
                        groupKey.Append(parents[i]);
                        TreeListNode groupNode;
                        if (!groups.TryGetValue(groupKey.ToString(), out groupNode))
                        {
                            groupNode = groups[groupKey.ToString()] = serverList.AppendNode(new object[] { parents[i] }, parentNode, null);
                            // A top-level folder shows the image of the connection that first
                            // created it; deeper folders use the folder icon at index 0. Folder
                            // nodes have a null Tag, which is how every other handler tells them
                            // apart from connections.
                            if (parentNode == null)
                            {
                                groupNode.ImageIndex = groupNode.SelectImageIndex = imageIndex; 
                            }
                            else
                            {
                                groupNode.ImageIndex = groupNode.SelectImageIndex = 0;
                            }
                            groupNode.HasChildren = true;
                            groupNode.Expanded = true;
                        }
                        parentNode = groupNode;
                    }

                    // The saved settings are used through their Clone(), and a connection with no
                    // saved entry gets a fresh SmartGridConnection with no schemas.
                    SmartGridConnection clone;
                    if (connectionIds.TryGetValue(connection.Identifier, out clone))
                    {
                        clone = (SmartGridConnection)clone.Clone();
                    }
                    else
                    {
                        clone = new SmartGridConnection()
                        {
                            ConnectionIdentifier = connection.Identifier
                        };
                    }
                    // The values follow the column order server, schema, category, so the
                    // SmartGridConnection lands in serverSchemaColumn, where the other methods
                    // read it back.
                    TreeListNode node = serverList.AppendNode(new object[] { connection.Name, clone, connection.CategoryImage }, parentNode, connection);
                    // A connection is checked on load only when it has at least one saved schema.
                    if (clone.Schemas != null && clone.Schemas.Length > 0)
                    {
                        serverList.SetNodeCheckState(node, CheckState.Checked);
                    }
                    if (allNullImages && connection.CategoryImage != null)
                        allNullImages = false;
                    
                    node.ImageIndex = node.SelectImageIndex = 2;
                }
                // The category column is hidden when no connection supplies a CategoryImage.
                if (allNullImages)
                    categoryColumn.Visible = false;

                if (!String.IsNullOrEmpty(this.schemaLabel))
                {
                    serverSchemaColumn.Caption = Global.GetString(typeof(SmartGridWizardForm), "Selected {0}", schemaLabel);
                }
                
                // Each query row stores the SmartGridQuery itself in Tag; GetModel and EditQuery
                // read it from there.
                if (model.Queries != null)
                {
                    foreach (SmartGridQuery query in model.Queries)
                    {
                        queryList.AppendNode(new object[] { query.Name, query.QueryDescription() }, null, query);
                    }
                }
            }
        }

        /// <summary>
        /// Every connection in the tree, at any depth, is closed on a thread-pool thread, so
        /// closing the form does not wait for the connections to close.
        /// </summary>
        private void OnFormClosed(object sender, FormClosedEventArgs formClosedEventArgs)
        {
            foreach (TreeListNode node in serverList.Nodes)
                CloseNode(node);
        }

        /// <summary>
        /// Depth-first; folders are walked through but only nodes tagged with an IToadConnection
        /// are closed.
        /// </summary>
        private void CloseNode(TreeListNode parent)
        {
            if (parent.Tag is IToadConnection)
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(CloseConnection), parent.Tag);
            }
            foreach (TreeListNode node in parent.Nodes)
                CloseNode(node);
        }
        /// <summary>
        /// Exceptions are reported through HandleException and not rethrown, because an exception
        /// left unhandled on a thread-pool thread would end the process.
        /// </summary>
        private void CloseConnection(object state)
        {
            try
            {
                IToadConnection connection = (IToadConnection)state;
                connection.Close();
            }
            catch (Exception ex)
            {
                PluginInterface.Implementation.HandleException(ex, false);
            }
        }

        /// <summary>
        /// Runs on a dedicated thread started by serverList_FocusedNodeChanged. It reads the schema
        /// list and the default schema away from the UI thread and posts the result back with
        /// BeginInvoke; on failure it posts a call that empties the list and hides both progress
        /// panels.
        /// </summary>
        private void FetchSchemaList(object obj)
        {
            IToadConnection connection = (IToadConnection)obj;
            
            try
            {
                string[] schemas = connection.GetSchemaList(true);
                string defaultSchema = connection.DefaultSchema;
                PluginInterface.Implementation.BeginInvoke(new Action(() => UpdateSchemaList(connection, schemas,defaultSchema)));
            }
            catch (Exception ex)
            {
                PluginInterface.Implementation.HandleException(ex, false);
                PluginInterface.Implementation.BeginInvoke(new Action(() => UpdateEmptySchemaList(ex.Message)));
            }
        }

        /// <summary>
        /// Called on the UI thread after a failed fetch; the schema list is enabled again but left
        /// empty, and the focused server's schemas are not touched.
        /// </summary>
        private void UpdateEmptySchemaList(string errorMessage)
        {
            schemaList.Enabled = true;
            schemaList.BeginUpdate();
            schemaList.ClearNodes();
            schemaList.EndUpdate();
            progressPanel.Visible = false;
            progressPanelServers.Visible = false;
        }

        /// <summary>
        /// Runs on the UI thread. By the time a fetch finishes the user may have focused another
        /// server, so the list is only rebuilt when the focused row still carries this connection;
        /// otherwise the result is used only to give that connection's row, if checked, a default
        /// schema.
        /// </summary>
        private void UpdateSchemaList(IToadConnection connection, string[] schemas, string defaultSchema)
        {
            if (serverList.FocusedNode != null && serverList.FocusedNode.Tag == connection)
            {
                currentSmartConnection = (SmartGridConnection)serverList.FocusedNode[this.serverSchemaColumn];
                // selectedSchemas starts as the saved selection and loses each name the server
                // reports, so that afterwards it holds only the saved names the server no longer
                // lists.
                HashSet<string> selectedSchemas = new HashSet<string>(currentSmartConnection.Schemas ?? new string[0]);

                // Make sure there is a save default state
                if (serverList.FocusedNode.Checked && selectedSchemas.Count == 0)
                {
                    // A checked server with no schemas gets the server's default schema, so it
                    // counts in HasConnections and GetModel.
                    currentSmartConnection.Schemas = new string[] { defaultSchema };
                    serverList.RefreshNode(serverList.FocusedNode);
                    selectedSchemas.Add(defaultSchema);
                }


                schemaList.Enabled = true;
                string filter = (this.schemaFilterEdit.EditValue ?? string.Empty).ToString();
                int imageIndexSchema = 0;
                // The schema icon, index 1, is used when the label is exactly "Schema"; any other
                // label uses the database icon, index 0.
                if (connection.SchemaLabel == "Schema")
                {
                    imageIndexSchema = 1;
                }
                schemaList.BeginUpdate();
                schemaList.ClearNodes();
                foreach (string schema in schemas)
                {
                    TreeListNode node = schemaList.AppendNode(new object[] { schema }, null);
                    node.Checked = selectedSchemas.Contains(schema);
                    node.ImageIndex = imageIndexSchema;
                    node.SelectImageIndex = imageIndexSchema;
                    selectedSchemas.Remove(schema);
                    if (String.IsNullOrEmpty(filter))
                    {
                        node.Visible = true;
                    }
                    else
                    {
                        node.Visible = node[this.schemaColumn].ToString().IndexOf(filter,StringComparison.CurrentCultureIgnoreCase) >= 0;
                    }

                }
                // append invalid selections
                string[] invalidSchemas = new string[selectedSchemas.Count];
                int index = 0;
                foreach (string remaining in selectedSchemas)
                {
                    invalidSchemas[index++] = remaining;
                }
                Array.Sort(invalidSchemas);

                foreach (string name in invalidSchemas)
                {
                    TreeListNode node = this.schemaList.AppendNode(new object[] { name }, null);
                    node.Checked = true;
                    node.ImageIndex = imageIndexSchema;
                    node.SelectImageIndex = imageIndexSchema;
                    // The current filter text is applied with the same case-insensitive substring
                    // test as schemaFilterEdit_EditValueChanged.
                    if (String.IsNullOrEmpty(filter))
                    {
                        node.Visible = true;
                    }
                    else
                    {
                        node.Visible = node[this.schemaColumn].ToString().IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0;
                    }
                }
                schemaList.EndUpdate();
            }
            else
            {
                // Focus has moved on; the default schema is still filled in for this connection's
                // row if it is checked and empty.
                TreeListNode node = FindNode(connection);
                if (node != null && node.Checked)
                {
                    SmartGridConnection gridConnection = (SmartGridConnection)node[this.serverSchemaColumn];
                    HashSet<string> selectedSchemas = new HashSet<string>(gridConnection.Schemas ?? new string[0]);
                    // Make sure there is a save default state
                    if (selectedSchemas.Count == 0)
                    {
                        gridConnection.Schemas = new string[] { defaultSchema };
                        serverList.RefreshNode(node);
                    }

                }
            }
            progressPanel.Visible = false;
            progressPanelServers.Visible = false;
            // Both branches end by hiding the progress panels and recomputing Next, since the
            // default schema may have just made a connection count.
            serverPage.AllowNext = HasConnections();
        }

        /// <summary>
        /// Depth-first search by reference equality on Tag, descending only into nodes that report
        /// children; returns null when no row holds the connection.
        /// </summary>
        private TreeListNode FindNode(IToadConnection connection, TreeListNode parent = null)
        {
            foreach (TreeListNode node in (parent==null)?serverList.Nodes:parent.Nodes)
            {
                if (node.Tag == connection)
                    return node;
                if (node.HasChildren)
                {
                    TreeListNode find = FindNode(connection, node);
                    if (find != null)
                        return find;
                }
            }
            return null;
        }


        private bool IsAllSelected(TreeList tree)
        {
            int count = 0;
            foreach (TreeListNode node in tree.Nodes)
            {
                if (node.Checked && node.Visible)
                    count++;
            }
            // Counts only top-level nodes, which is enough because the schema list is flat. Only
            // visible checked nodes count, as the header box acts on the visible ones. An empty
            // list never counts as all selected.
            return count > 0 && count == tree.VisibleNodesCount;
        }

        /// <summary>
        /// Edits the focused query row with an empty SQL text; see the overload.
        /// </summary>
        private bool EditQuery()
        {
            return EditQuery(String.Empty);
        }

        /// <summary>
        /// Opens SmartGridQueryForm for the focused query row and returns true only when the dialog
        /// ends with OK. The form gets the first checked connection whose temporary connection
        /// opens and accepts one of its schemas, with that schema. A clone of the query is taken
        /// before the dialog, so on cancel the row gets the clone back and its cells are rewritten
        /// from whichever query it now holds. The add handlers use a false result to remove the new
        /// row.
        /// </summary>
        private bool EditQuery(string sql)
        {
            bool addToTreeList = false;

            if (queryList.FocusedNode != null)
            {
                IToadConnection connection = null;
                string schema = null;
                foreach (TreeListNode node in serverList.Nodes)
                {
                    TreeListNode find = FindFirstConnection(node, true, out connection, out schema);
                    if (find != null)
                    {
                        break;
                    }
                }
                using (SmartGridQueryForm form = new SmartGridQueryForm(connection, schema, (SmartGridQuery)queryList.FocusedNode.Tag))
                {
                    SmartGridQuery query;
                    SmartGridQuery original = (SmartGridQuery)((SmartGridQuery)queryList.FocusedNode.Tag).Clone();
                    // The form gets the total count of query rows, which already includes a row
                    // just appended by the add handlers.
                    form.SetName(queryList.AllNodesCount);
                    if (!String.IsNullOrEmpty(sql))
                    {
                        form.SetSql(sql);
                    }
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        query = form.GetQuery();
                        addToTreeList = true;
                    }
                    else
                    {
                        query = original;
                        addToTreeList = false;
                    }
                    queryList.FocusedNode.Tag = query;
                    queryList.FocusedNode[this.querySQLColumn] = query.QueryDescription();
                    queryList.FocusedNode[this.queryName] = query.Name;
                }
            }
            return addToTreeList;
        }

        /// <summary>
        /// Depth-first search for the first row that is checked, holds an IToadConnection and a
        /// SmartGridConnection, and has at least one schema. With test false the first saved schema
        /// is returned without connecting. With test true a temporary connection is opened and each
        /// schema is tried with ChangeSchema until one succeeds; a failed schema or a failed
        /// connection is ignored and the search goes on into the children.
        /// </summary>
        private TreeListNode FindFirstConnection(TreeListNode parent, bool test, out IToadConnection connection, out string schema)
        {
            connection = parent.Tag as IToadConnection;
            SmartGridConnection gridConnection = parent[this.serverSchemaColumn] as SmartGridConnection;
            if (parent.Checked && gridConnection !=null && connection != null && gridConnection.Schemas != null && gridConnection.Schemas.Length  > 0)
            {
                if (test)
                {
                    try
                    {
                        IDbConnection con = connection.GetTemporaryConnection();
                        try
                        {
                            foreach (string s in gridConnection.Schemas)
                            {
                                try
                                {
                                    connection.ChangeSchema(con, s);
                                    schema = s;
                                    return parent;
                                }
                                catch
                                {
                                    // Ignore invalid schema in check                                
                                }
                            }
                        }
                        finally
                        {
                            // The temporary connection is released even when a schema is found and
                            // the method returns from inside the loop.
                            connection.ReleaseConnection(con);
                        }
                    }
                    catch
                    {
                        // Ignore an invalid connection here. 
                    }
                }
                else
                {
                    foreach (string s in gridConnection.Schemas)
                    {
                        schema = s;
                        return parent;
                    }
                }
            }
            foreach (TreeListNode node in parent.Nodes)
            {
                TreeListNode found = FindFirstConnection(node, test, out connection, out schema);
                if (found != null)
                    return found;
            }
            // schema is null whenever nothing is found.
            schema = null;
            return null;
        }

        /// <summary>
        /// True when at least one checked connection has a schema; it never opens a connection, so
        /// it is cheap enough to run after every check change.
        /// </summary>
        private bool HasConnections()
        {
            IToadConnection connection = null;
            string schema = null;
            foreach (TreeListNode node in serverList.Nodes)
            {
                TreeListNode find = FindFirstConnection(node, false, out connection, out schema);
                if (find != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Next is blocked in sample mode with no selected template, and in open-existing mode with
        /// an empty path or a path that failed validation; custom mode always allows Next.
        /// &amp;&amp; binds tighter than ||, so the two conditions are separate cases.
        /// </summary>
        private void CheckCanMoveFromWelcomePage()
        {
            if (checkSelectSampleQuery.Checked && templateSelection.Selection.Count == 0 ||
                checkOpenExisting.Checked && (String.IsNullOrEmpty((string)beOpenFromFile.EditValue) || !String.IsNullOrEmpty(beOpenFromFile.ErrorText)))
            {
                welcomePage.AllowNext = false;
                return;
            }
            welcomePage.AllowNext = true;
            return;
        }

        /// <summary>
        /// Mirrors the template directory recursively, directories before files. Directory rows
        /// have a null Tag and the folder icon; each .tsg file is shown without its extension and
        /// keeps its FileInfo in Tag, which templateSelection_FocusedNodeChanged uses to tell files
        /// from folders.
        /// </summary>
        private void AddTemplateFiles(DirectoryInfo parentInfo, TreeListNode parentNode)
        {
            // Add directories
            foreach (DirectoryInfo subInfo in parentInfo.GetDirectories())
            {
                TreeListNode subNode = templateSelection.AppendNode(new object[] { subInfo.Name }, parentNode, null);
                subNode.SelectImageIndex = subNode.ImageIndex = 0;
                AddTemplateFiles(subInfo, subNode);
            }
            // Add files files
            foreach (FileInfo fileInfo in parentInfo.GetFiles("*.tsg"))
            {
                TreeListNode subNode = templateSelection.AppendNode(new object[] { Path.GetFileNameWithoutExtension(fileInfo.Name) }, parentNode, fileInfo);
                subNode.SelectImageIndex = subNode.ImageIndex = 1;
            }
        }

        /// <summary>
        /// Builds a new model from what the form shows now: fully qualified when the first radio
        /// item is chosen, the checked connections with at least one schema in depth-first tree
        /// order, and the queries in the order of queryList's top-level rows.
        /// </summary>
        public SmartGridModel GetModel()
        {
            SmartGridModel model = new SmartGridModel();
            model.IsFullyQualified = rgPickSchemas.SelectedIndex == 0;

            List<SmartGridConnection> connections = new List<SmartGridConnection>();
            foreach (TreeListNode node in serverList.Nodes)
            {
                AddNode(connections, node);
            }
            model.Connections = connections.ToArray();
            {
                List<SmartGridQuery> queries = new List<SmartGridQuery>();
                foreach (TreeListNode node in queryList.Nodes)
                {
                    SmartGridQuery query = (SmartGridQuery)node.Tag;
                    queries.Add(query);
                }
                model.Queries = queries.ToArray();
            }
            return model;
        }

        /// <summary>
        /// Adds the SmartGridConnection object held in the cell itself, so later edits in the form
        /// reach the returned model. Folder rows have no connection in that cell and are skipped,
        /// but their children are still walked.
        /// </summary>
        private void AddNode(List<SmartGridConnection> connections, TreeListNode parent)
        {
            if (parent.Checked)
            {

                SmartGridConnection gridConnection = (SmartGridConnection)parent[this.serverSchemaColumn];

                if (gridConnection != null && gridConnection.Schemas != null && gridConnection.Schemas.Length > 0)
                {
                    connections.Add(gridConnection);
                }
            }
            foreach (TreeListNode node in parent.Nodes)
            {
                AddNode(connections, node);
            }
        }

        /// <summary>
        /// Selecting the sample radio raises checkOpenExisting_CheckedChanged, which enables the
        /// template tree and rechecks Next.
        /// </summary>
        public void OpenTemplate()
        {
            checkSelectSampleQuery.Checked = true;
        }
        #region Event Handlers

        /// <summary>
        /// Moving forward from the welcome page with a template chosen keeps the user's server
        /// choices, copies them into the template and reloads the form from it, which replaces the
        /// query list and the qualification mode. templateModel is cleared afterwards so that going
        /// back and forward again does not reapply it.
        /// </summary>
        private void wizardControl_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            if (e.Page == serverPage && e.PrevPage == welcomePage && templateModel != null)
            {
                SmartGridModel original = GetModel();
                templateModel.Connections = original.Connections;
                LoadModel(templateModel);
                templateModel = null;
            }
        }

        /// <summary>
        /// On the welcome page the template tree is filled only once, when it is still empty and
        /// the template directory exists, and the selection is cleared so no template is
        /// preselected. On the server page focus moves to the first checked connection with
        /// schemas, which starts its schema fetch, and Next is allowed only if one is found. On the
        /// query page the buttons and Next are refreshed.
        /// </summary>
        private void wizardControl_SelectedPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangedEventArgs e)
        {
            if (wizardControl.SelectedPage == welcomePage)
            {
                if (Global.TemplateDirectory != null && Directory.Exists(Global.TemplateDirectory) && templateSelection.AllNodesCount == 0)
                {
                    AddTemplateFiles(new DirectoryInfo(Global.TemplateDirectory), null);
                    ClearTemplateSelection();
                    // hasFiles becomes true when any top-level row has children, that is when the
                    // directory holds at least one non-empty subdirectory.
                    bool hasFiles = false;
                    foreach (TreeListNode parent in templateSelection.Nodes)
                    {
                        if (parent.Nodes.Count > 0)
                        {
                            hasFiles = true;
                            break;
                        }
                    }
                    // Don't show root node if it has no directories or files
                    if (!hasFiles)
                    {
                        templateSelection.OptionsView.ShowRoot = false;
                    }
                }
                CheckCanMoveFromWelcomePage();
                return;
            }
            
            if (wizardControl.SelectedPage == serverPage)
            {
                IToadConnection connection = null;
                string schema = null;
                serverPage.AllowNext = false;
                foreach (TreeListNode parent in serverList.Nodes)
                {
                    TreeListNode find = FindFirstConnection(parent, false, out connection, out schema);
                    if (find != null)
                    {
                        serverList.FocusedNode = find;
                        serverList.Selection.Clear();
                        serverList.Selection.Add(find);
                        serverPage.AllowNext = true;
                        break;
                    }
                }
            } else if (wizardControl.SelectedPage == queryPage)
            {
                EnableOrDisableQueryListButtons();
                CheckCanMoveFromQueryPage();
            }
        }

        /// <summary>
        /// Item values come from the designer: true is "Non-Qualified SQL", which shows the schema
        /// list and its filter, and false is "Use Fully-Qualified SQL", which hides them and gives
        /// the server list more room by moving the splitter from 193 to 350.
        /// </summary>
        private void rgPickSchemas_SelectedIndexChanged(object sender, EventArgs e)
        {
            RadioGroup rg = sender as RadioGroup;
            if (rg.SelectedIndex >= 0)
            {
                RadioGroupItem item = rg.Properties.Items[rg.SelectedIndex];
                if ((bool)item.Value)
                {
                    this.schemaList.Visible = true;
                    this.schemaFilterEdit.Visible = true;
                    this.serverSplitContainer.SplitterPosition = 193;
                } else
                {
                    // In fully-qualified mode, each checked connection, at any depth, is reset to
                    // just its default schema.
                    this.schemaList.Visible = false;
                    this.schemaFilterEdit.Visible = false;
                    this.serverSplitContainer.SplitterPosition = 350;
                    // Restore it to he database
                    foreach (TreeListNode parent in serverList.Nodes)
                    {
                        ResetToDefaultSchema(parent);
                    }
                }
            }

        }

        /// <summary>
        /// Setting FocusedNode raises serverList_FocusedNodeChanged whenever focus actually moves,
        /// so each checked connection also starts a schema fetch. currentSmartConnection is left
        /// pointing at the last checked row visited.
        /// </summary>
        private void ResetToDefaultSchema(TreeListNode node)
        {
            if (node.Checked)
            {
                this.serverList.FocusedNode = node;
                currentSmartConnection = (SmartGridConnection)node[this.serverSchemaColumn];
                IToadConnection connection = this.serverList.FocusedNode.Tag as IToadConnection;
                if (connection != null && currentSmartConnection != null)
                {
                    currentSmartConnection.Schemas = new string[] { connection.DefaultSchema };
                }
                this.serverList.RefreshNode(node);
            }
            foreach (TreeListNode child in node.Nodes)
                ResetToDefaultSchema(child);
        }

        /// <summary>
        /// Paints a check box in the given rectangle with the repository item's painter; the
        /// GraphicsCache made for the call is disposed right after drawing.
        /// </summary>
        protected void DrawCheckBox(Graphics g, RepositoryItemCheckEdit edit, Rectangle r, bool isChecked)
        {

            CheckEditViewInfo info = edit.CreateViewInfo() as CheckEditViewInfo;
            DevExpress.XtraEditors.Drawing.CheckEditPainter painter = edit.CreatePainter() as DevExpress.XtraEditors.Drawing.CheckEditPainter;

            info.EditValue = isChecked;
            info.Bounds = r;
            info.CalcViewInfo(g);

            ControlGraphicsInfoArgs args = new ControlGraphicsInfoArgs(info, new GraphicsCache(g), r);
            painter.Draw(args);
            args.Cache.Dispose();
        }

        /// <summary>
        /// Checks only the visible, that is unfiltered, top-level rows; rows hidden by the filter
        /// keep their state. The single call to schemaList_AfterCheckNode afterwards copies the
        /// result into the focused connection. With an empty list nothing happens.
        /// </summary>
        private void selectAllNodes(TreeList treeList)
        {
            if (treeList.Nodes.Count > 0)
            {
                treeList.BeginUpdate();
                foreach (TreeListNode subNode in treeList.Nodes)
                {
                    if (subNode.Visible)
                        subNode.Checked = true;
                }
                treeList.EndUpdate();
                schemaList_AfterCheckNode(null, null);
            }
        }
        /// <summary>
        /// The same as selectAllNodes but unchecking, so unchecking every visible schema also
        /// unchecks the focused server.
        /// </summary>
        private void clearAllNodes(TreeList treeList)
        {
            if (treeList.Nodes.Count > 0)
            {
                treeList.BeginUpdate();
                foreach (TreeListNode subNode in treeList.Nodes)
                {
                    if (subNode.Visible)
                        subNode.Checked = false;
                }
                treeList.EndUpdate();
                schemaList_AfterCheckNode(null, null);
            }
        }
        /// <summary>
        /// Post-order: a row stays visible if its own name contains the filter, ignoring case, or
        /// if any descendant is visible. |= is used rather than ||, so every child is visited and
        /// updated even after a match. With the filter "prod", a folder "East" holding "prod01" and
        /// "test02" keeps "prod01" and the folder, and hides "test02". An empty filter shows every
        /// row.
        /// </summary>
        private bool UpdateServerVisibility(TreeListNode node, string val)

        {
            bool anyVisible = false;
            foreach (TreeListNode subNode in node.Nodes)
            {
                anyVisible |= UpdateServerVisibility(subNode, val);
            }

            if (String.IsNullOrEmpty(val) || node[this.serverColumn].ToString().IndexOf(val, StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                anyVisible = true;
            }

            node.Visible = anyVisible;

            return anyVisible;


        }
        /// <summary>
        /// The delete button clears the text, and EditValueChanged then shows every row again.
        /// </summary>
        private void schemaFilterEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            this.schemaFilterEdit.EditValue = null;
        }

        /// <summary>
        /// Only visibility changes; hidden rows keep their check state and are still counted by
        /// schemaList_AfterCheckNode.
        /// </summary>
        private void schemaFilterEdit_EditValueChanged(object sender, EventArgs e)
        {
            string filter = (this.schemaFilterEdit.EditValue ?? string.Empty).ToString();
            foreach (TreeListNode node in this.schemaList.Nodes)
            {
                if (String.IsNullOrEmpty(filter))
                {
                    node.Visible = true;

                }
                else
                {
                    node.Visible = node[this.schemaColumn].ToString().IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0;
                }
            }

        }

        private void serverFilterEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            this.serverFilterEdit.EditValue = null;
        }

        private void serverFilterEdit_EditValueChanged(object sender, EventArgs e)
        {
            string filter = (this.serverFilterEdit.EditValue ?? string.Empty).ToString();
            foreach (TreeListNode node in this.serverList.Nodes)
            {
                UpdateServerVisibility(node, filter);
            }
        }
        /// <summary>
        /// Folder rows get no check box; the box area gets tree lines instead. With bounds at top
        /// 100 and height 16, the horizontal line is drawn at y 108 and, when the folder is
        /// expanded, a 9-pixel vertical line runs down from it at half the level width. The box is
        /// suppressed even when there is no tree-line brush.
        /// </summary>
        private void serverList_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            // The folder does not have the tag set.
            if (e.Node.Tag == null)
            {
                IndentInfo ind = serverList.ViewInfo.RowsInfo[e.Node].IndentInfo;
                int x = e.Bounds.Left + ind.LevelWidth / 2;

                int y = e.Bounds.Top + e.Bounds.Height / 2;
                int height = e.Bounds.Height / 2 + 1;

                Rectangle rightRect = new Rectangle(e.Bounds.Left, y, e.Bounds.Width, 1),
                    vertRect = new Rectangle(x, y, 1, height);

                if (serverList.ViewInfo.RC.TreeLineBrush != null)
                {
                    e.Graphics.FillRectangle(serverList.ViewInfo.RC.TreeLineBrush, rightRect);
                    if (e.Node.Expanded)
                        e.Graphics.FillRectangle(serverList.ViewInfo.RC.TreeLineBrush, vertRect);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Folder rows are ignored. Checking a connection with no schemas moves focus to it so that
        /// its schema fetch fills in the default schema; when it is already focused focus cannot
        /// change, so the focus handler is called directly. A connection that already has schemas
        /// enables Next at once, and unchecking recomputes Next.
        /// </summary>
        private void serverList_AfterCheckNode(object sender, NodeEventArgs e)
        {
            if (e.Node.Tag != null)
            {
                if (e.Node.Checked)
                {
                    SmartGridConnection connection = (SmartGridConnection)e.Node[this.serverSchemaColumn];
                    if (connection.Schemas == null || connection.Schemas.Length == 0)
                    {
                        if (this.serverList.FocusedNode != e.Node)
                        {
                            this.serverList.FocusedNode = e.Node;
                        }
                        else
                        {
                            serverList_FocusedNodeChanged(null, null);
                        }
                    }
                    else
                    {
                        serverPage.AllowNext = true;
                    }

                }
                else
                {
                    serverPage.AllowNext = HasConnections();
                }
            }
        }

        /// <summary>
        /// Also called with null arguments from serverList_AfterCheckNode, so it reads only
        /// serverList.FocusedNode. For a connection it empties and disables the schema list, shows
        /// the progress panel, and in fully-qualified mode also shows the panel over the server
        /// list. Each focus change starts a new thread; a fetch that ends after focus has moved is
        /// handled by UpdateSchemaList.
        /// </summary>
        private void serverList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (serverList.FocusedNode != null)
            {
                IToadConnection connection = serverList.FocusedNode.Tag as IToadConnection;
                if (connection != null)
                {
                    this.schemaColumn.Caption = connection.SchemaLabel;
                    schemaList.ClearNodes();
                    schemaList.Enabled = false;
                    this.progressPanel.BringToFront();
                    this.progressPanel.Visible = true;
                    if (IsFullyQualifiedSQL()) {
                        this.progressPanelServers.BringToFront();
                        this.progressPanelServers.Visible = true;
                    }
                    new Thread(FetchSchemaList).Start(connection);
                }
                else
                {
                    // A folder has no schemas, so the last server's list is not left to be ticked.
                    schemaList.ClearNodes();
                }
            }
        }

        /// <summary>
        /// True when the chosen item's value is false, and also when no item is chosen.
        /// </summary>
        private bool IsFullyQualifiedSQL()
        {
            if (this.rgPickSchemas.SelectedIndex >= 0) 
            {
                RadioGroupItem item = this.rgPickSchemas.Properties.Items[this.rgPickSchemas.SelectedIndex];
                if ((bool)item.Value)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the focused connection's Schemas from every checked row, including rows hidden
        /// by the filter and appended names the server no longer lists. CloseEditor commits any
        /// open edit before the states are read.
        /// </summary>
        private void schemaList_AfterCheckNode(object sender, NodeEventArgs e)
        {
            List<string> selected = new List<string>();
            this.schemaList.CloseEditor();
            foreach (TreeListNode node in this.schemaList.Nodes)
            {
                if (node.Checked)
                {
                    selected.Add((string)node[this.schemaColumn]);
                }
            }
            currentSmartConnection.Schemas = selected.ToArray();
            // The server row is checked exactly when it has at least one schema;
            // serverList_AfterCheckNode is detached around the change so it cannot react and
            // refocus or refetch.
            serverList.AfterCheckNode -= serverList_AfterCheckNode;
            serverList.FocusedNode.Checked = selected.Count > 0;
            serverList.AfterCheckNode += serverList_AfterCheckNode;
            serverList.RefreshNode(serverList.FocusedNode);
            this.serverPage.AllowNext = HasConnections();

            // Force repaint of header checkbox
            this.schemaList.InvalidateColumnPanel();
        }

        /// <summary>
        /// For the first visible column, a 12-by-12 box is placed 3 pixels in from the header's
        /// top-left corner, and a caption starting before x 30 is moved 15 pixels right to make
        /// room for it. The header is then painted normally and the box is drawn on top, checked
        /// when IsAllSelected holds.
        /// </summary>
        private void schemaList_CustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e)
        {
            if (e.Column != null && e.Column.VisibleIndex == 0)
            {
                Rectangle checkRectangle;

                Rectangle captionRectangle = e.Bounds;
                checkRectangle = new Rectangle(captionRectangle.Left + 3,
                captionRectangle.Top + 3, 12, 12); 
      

            ColumnInfo inf = (ColumnInfo)e.ObjectArgs;
            if (inf.CaptionRect.Left < 30)
                inf.CaptionRect = new Rectangle(new Point(inf.CaptionRect.Left + 15, inf.CaptionRect.Top), inf.CaptionRect.Size);


                e.Painter.DrawObject(inf);

                DrawCheckBox(e.Graphics, this.schemaHeaderCheckEdit, checkRectangle, IsAllSelected(sender as TreeList));
                e.Handled = true;
            }
        }

        /// <summary>
        /// The hit rectangle repeats the offsets and size used in
        /// schemaList_CustomDrawColumnHeader; if one changes, the other must too, or clicks will
        /// miss the drawn box.
        /// </summary>
        private void schemaList_MouseUp(object sender, MouseEventArgs e)
        {
            TreeList tree = sender as TreeList;
            Point pt = new Point(e.X, e.Y);
            TreeListHitInfo hitinfo = tree.CalcHitInfo(pt);
            if (hitinfo.Column != null)
            {
                ColumnInfo inf = tree.ViewInfo.ColumnsInfo[hitinfo.Column];
                Rectangle checkRectangle = new Rectangle(inf.Bounds.Left + 3,
                             inf.Bounds.Top + 3, 12, 12); ;

                if (checkRectangle.Contains(pt))
                {
                    EmbeddedCheckBoxChecked(tree);
                }
            }
        }

        //Embedded Column checkbox is clicked
        private void EmbeddedCheckBoxChecked(TreeList tree)
        {
            // Acts as a toggle over the visible rows: when all visible rows are checked they are
            // cleared, otherwise all are checked.
            if (IsAllSelected(tree))
                clearAllNodes(tree);
            else
                selectAllNodes(tree);
        }

        /// <summary>
        /// Keeps the spinner image near the middle of the panel: a width of 664 gives 332 - 57 =
        /// 275. At a width of 114 or less the offset is left as it was.
        /// </summary>
        private void progressPanel_Resize(object sender, EventArgs e)
        {
            int x = (this.progressPanel.Width / 2) - 57;
            if (x > 0)
            {
                this.progressPanel.ImageHorzOffset = x;
            }
        }

        /// <summary>
        /// Shared by all three welcome radios. Leaving sample mode also clears the template
        /// selection and templateModel, so a template chosen earlier is not applied by the page
        /// change. The file box is enabled only in open-existing mode.
        /// </summary>
        private void checkOpenExisting_CheckedChanged(object sender, EventArgs e)
        {
            if (checkSelectSampleQuery.Checked)
            {
                templateSelection.Enabled = true;
            }
            else
            {
                templateSelection.Enabled = false;
                ClearTemplateSelection();
            }

            if (checkOpenExisting.Checked)
            {
                beOpenFromFile.Enabled = true;
            }
            else
            {
                beOpenFromFile.Enabled = false;
            }

            CheckCanMoveFromWelcomePage();

        }

        /// <summary>
        /// Setting EditValue runs the path validation first; the chosen file is then loaded into
        /// the form at once, replacing the servers, queries and qualification mode. A cancelled
        /// dialog changes nothing.
        /// </summary>
        private void beOpenFromFile_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.DefaultExt = "tsg";
                dialog.Multiselect = false;
                dialog.Filter = Global.GetString(typeof(SmartGridQueryForm), "Multiple database query (*.tsg)|*.tsg");
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    beOpenFromFile.EditValue = dialog.FileName;
                    SmartGridModel model = SmartGridModel.LoadModel(dialog.FileName);
                    LoadModel(model);
                }
            }
            CheckCanMoveFromWelcomePage();

        }

        /// <summary>
        /// Only validates a typed or chosen path; the file is loaded only from the button handler.
        /// CheckCanMoveFromWelcomePage reads the ErrorText set here.
        /// </summary>
        private void beOpenFromFile_EditValueChanged(object sender, EventArgs e)
        {
            string fileValue = (string)beOpenFromFile.EditValue;
            if (String.IsNullOrEmpty(fileValue) || !File.Exists(fileValue))
            {
                beOpenFromFile.ErrorText = "Invalid *.tsg file path, please select existing file.";
            }
            else
            {
                beOpenFromFile.ErrorText = String.Empty;
            }
            CheckCanMoveFromWelcomePage();
        }

        /// <summary>
        /// A file row carries a FileInfo, so focusing it loads that template right away and drops
        /// its connections so that the user's server choices are kept. Focusing a folder row leaves
        /// templateModel as it was.
        /// </summary>
        private void templateSelection_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                FileInfo info = e.Node.Tag as FileInfo;
                if (info != null)
                {
                    templateModel = SmartGridModel.LoadModel(info.FullName);
                    templateModel.Connections = null;
                }
            }
            CheckCanMoveFromWelcomePage();
        }

        private void ClearTemplateSelection()
        {
            templateSelection.Selection.Clear();
            templateSelection.FocusedNode = null;
            templateModel = null;
        }

        private void queryList_SelectionChanged(object sender, EventArgs e)
        {
            EnableOrDisableQueryListButtons();
            CheckCanMoveFromQueryPage();
        }

        private void queryList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            EnableOrDisableQueryListButtons();
            CheckCanMoveFromQueryPage();
        }

        private void queryList_DoubleClick(object sender, EventArgs e)
        {
            queryEditButton_Click(null, null);
        }

        /// <summary>
        /// Edit and Remove need at least one selected row.
        /// </summary>
        private void EnableOrDisableQueryListButtons()
        {
            if (queryList.Selection.Count > 0)
            {
                queryEditButton.Enabled = true;
                queryDeleteButton.Enabled = true;
            }
            else
            {
                queryEditButton.Enabled = false;
                queryDeleteButton.Enabled = false;
            }
        }

        /// <summary>
        /// The wizard cannot finish from the query page while the query list is empty.
        /// </summary>
        private void CheckCanMoveFromQueryPage()
        {
            queryPage.AllowNext = queryList.Nodes.Count > 0;
        }

        private void queryDeleteButton_Click(object sender, EventArgs e)
        {
            if (queryList.FocusedNode != null)
            {
                queryList.Nodes.Remove(queryList.FocusedNode);
            }
            CheckCanMoveFromQueryPage();
        }

        /// <summary>
        /// A new row is appended and focused so that EditQuery edits it; if the dialog is cancelled
        /// the row is removed again.
        /// </summary>
        private void queryAddButton_Click(object sender, EventArgs e)
        {
            SmartGridQuery query = new SmartGridQuery();
            queryList.FocusedNode = queryList.AppendNode(new object[] { query.Name, query.QueryDescription() }, null, query);
            if (EditQuery() == false)
                queryList.DeleteNode(queryList.FocusedNode);
            CheckCanMoveFromQueryPage();
        }

        /// <summary>
        /// The whole file is read as text and handed to the query form through SetSql. No row is
        /// created when the file dialog is cancelled, and the new row is removed when the query
        /// dialog is cancelled.
        /// </summary>
        private void queryFromFileButton_Click(object sender, EventArgs e)
        {
            string sql = String.Empty;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.DefaultExt = "sql";
                dialog.Multiselect = false;
                dialog.Filter = Global.GetString(typeof(SmartGridQueryForm), "SQL files (*.sql)|*.sql|All files (*.*)|*.*");
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    sql = File.ReadAllText(dialog.FileName);
                    SmartGridQuery query = new SmartGridQuery();
                    queryList.FocusedNode = queryList.AppendNode(new object[] { query.Name, query.QueryDescription() }, null, query);
                    if (EditQuery(sql) == false)
                        queryList.DeleteNode(queryList.FocusedNode);
                }
            }
            CheckCanMoveFromQueryPage();
        }

        /// <summary>
        /// The result of EditQuery is not needed here: on cancel the row already holds the restored
        /// clone.
        /// </summary>
        private void queryEditButton_Click(object sender, EventArgs e)
        {
            EditQuery();
            CheckCanMoveFromQueryPage();
        }

        private void wizardControl_HelpClick(object sender, WizardButtonClickEventArgs e)
        {
            PluginInterface.Implementation.ShowHelpTopic("1149");
        }
        /// <summary>
        /// KeyPreview is set on the form, so F1 pressed in any child control reaches this handler
        /// and opens the same help topic as the wizard's Help button.
        /// </summary>
        private void SmartGridWizardForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                 PluginInterface.Implementation.ShowHelpTopic("1149");
            }
        }
        #endregion
    }
}
