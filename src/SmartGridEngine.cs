/*
 * Runs each model query against each schema of each resolved connection on thread-pool workers and
 * folds the results into one wide table for a banded grid. Start queues a worker per connection;
 * ProcessItem keeps each query's first returned table per schema, CreateSchema builds the column
 * layout once, and ProcessResult turns pending results into rows. CreateGridBands binds the table
 * and nests bands by grouping values on the UI thread, where cell handlers apply format rules and
 * error markers. Shared state is guarded by locking threadContexts; AddConnections goes before
 * Start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Torritix.Toad.Interface;
using Torritix.Toad.SmartGrid.Evaluator;
using Torritix.Toad.SmartGrid.Model;
using Torritix.Toad.SmartGrid.Properties;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.FastData;

namespace Torritix.Toad.SmartGrid
{
    public class SmartGridEngine : IDisposable
    {
        /// <summary>
        /// Queries, connections and format rules to run; the constructor marks every format valid
        /// again before any evaluation happens.
        /// </summary>
        private SmartGridModel model;
        private IGridControl gridControl;
        private BandedGridView gridView;
        private ToolTipController toolTipController;
        /// <summary>
        /// Connections handed in through AddConnections. In Start they win over available
        /// connections with the same identifier, and workers never close them when they finish.
        /// </summary>
        private IToadConnection[] toadConnections;
        /// <summary>
        /// Becomes true once CreateSchema has laid out totalResult's columns. Until then, results
        /// wait in each ThreadContext's UnprocessedResults, because rows cannot be placed without
        /// column positions.
        /// </summary>
        private bool schemaCompleted;
        /// <summary>
        /// Caption of the schema column: the first resolved connection's SchemaLabel, or a generic
        /// label as soon as two connections report different labels.
        /// </summary>
        private string schemaLabel;
        private bool enableConsoleOutput;
        /// <summary>
        /// Created by Start. Set by OnCompleted when no error column is needed, or by
        /// TableOnListChanged after ShowErrors has added one. WaitForCompletion blocks on it and
        /// closes it.
        /// </summary>
        private ManualResetEvent waitEvent;
        /// <summary>
        /// Set by Cancel or by the progress dialog's Cancelled event, and never cleared in this
        /// class. Workers check it between schemas, queries and versions, and ProcessConnection
        /// skips merging while it is set.
        /// </summary>
        private bool cancelled;
        private IBackgroundProcess process;
        /// <summary>
        /// Workers still running. The list is also the lock object for all shared state and the
        /// monitor that ProcessConnection pulses to wake WaitForCompletion.
        /// </summary>
        private readonly List<ThreadContext> threadContexts = new List<ThreadContext>();
        /// <summary>
        /// Combined result. Column 0 holds the connection name and column 1 the schema. Each
        /// query's band columns follow, and the last column holds the RowContext. ShowErrors
        /// inserts an error column just before that last one.
        /// </summary>
        private FastTable totalResult = new FastTable();
        /// <summary>
        /// Workers that finished while not cancelled. Their results feed the final layout and
        /// RegenerateSchema, and the first one's connection becomes the grid's export connection.
        /// </summary>
        private List<ThreadContext> completedContexts = new List<ThreadContext>();
        /// <summary>
        /// Index in totalResult of the first column of each query's block. Only queries that had a
        /// table when the layout was built get an entry.
        /// </summary>
        private readonly Dictionary<SmartGridQuery, int> queryIndexes = new Dictionary<SmartGridQuery, int>();
        private readonly Dictionary<string, bool> cachedEvaluates = new Dictionary<string, bool>();
        /// <summary>
        /// Maps a connection's display name to its model entry, so format-rule errors can name
        /// their connection. Keys must be unique, since Dictionary.Add throws on a repeated name.
        /// </summary>
        private readonly Dictionary<string, SmartGridConnection> connectionLookup = new Dictionary<string, SmartGridConnection>();
        /// <summary>
        /// Category image per connection name, drawn in server cells by GridViewOnCustomDrawCell;
        /// connections without an image have no entry.
        /// </summary>
        private readonly Dictionary<string, Image> connectionImages = new Dictionary<string, Image>();

        public bool EnableConsoleOutput
        {
            get { return enableConsoleOutput; }
            set { enableConsoleOutput = value; }
        }

        private void ConsoleOutputLine(string line)
        {
            Console.WriteLine(line);
        }

        /// <summary>
        /// Prints the type, name, DbType and value of one command parameter; ProcessItem calls it
        /// only when console output is enabled.
        /// </summary>
        private void LogDataParameter(IDataParameter param)
        {
            ConsoleOutputLine("schemaParameter");
            ConsoleOutputLine("Type - " + param.GetType().Name);
            ConsoleOutputLine("Name - " + param.ParameterName);
            ConsoleOutputLine("DbType - " + param.DbType);
            ConsoleOutputLine("Value - " + param.Value.ToString());
        }

        /// <summary>
        /// A null grid control is accepted: the engine still queries and merges, but gridView stays
        /// null and the grid-related steps are skipped. A non-null control must host a
        /// BandedGridView, or the cast throws InvalidCastException.
        /// </summary>
        public SmartGridEngine(SmartGridModel model, IGridControl bandedGridControl)
        {
            this.model = model;
            ResetInvalidFormats(model);

            this.gridControl = bandedGridControl;
            if (gridControl != null)
            {
               this.gridView = (BandedGridView)gridControl.GridView;
            }
        }

        /// <summary>
        /// Progress object created lazily by Start. It is null before the first worker is queued
        /// and again after ProcessConnection disposes it when the last worker leaves.
        /// </summary>
        public IBackgroundProcess Process
        {
            get
            {
                lock (threadContexts)
                {
                    return process;
                }
            }
        }

        public SmartGridModel Model
        {
            get { return model; }
        }

        /// <summary>
        /// Reads the ColumnContext stored on the first column of the query's block. With
        /// includeGrouping it returns every reference-table column name; without it, only the value
        /// columns that are repeated per band. It returns an empty array when the query has no
        /// block yet.
        /// </summary>
        public string[] ColumnsForQuery(SmartGridQuery query, bool includeGrouping)
        {
            lock (threadContexts)
            {
                List<string> names = new List<string>();
                int index;
                if (queryIndexes.TryGetValue(query, out index))
                {
                    ColumnContext context = (ColumnContext)totalResult.Columns[index].ExtendedProperties["columnContext"];
                    if (context != null)
                    {
                        if (includeGrouping)
                        {
                            foreach (FastColumn column in context.ReferenceTable.Columns)
                            {
                                names.Add(column.ColumnName);
                            }
                        }
                        else
                        {
                            foreach (FastColumn column in context.ActualColumns)
                            {
                                names.Add(column.ColumnName);
                            }
                        }
                    }
                }
                return names.ToArray();
            }
        }

        /// <summary>
        /// Resolves connections and queues one worker for each model connection whose identifier
        /// matches. For example, if A is supplied, A and B are available and the model names A, B
        /// and C, then the supplied A and the available B run, and C is skipped without any error.
        /// </summary>
        public void Start()
        {
            bool started = false;
            // Made before any work starts, so a run that completes before WaitForCompletion is called still sets it.
            waitEvent = new ManualResetEvent(false);

            // Workers are queued while this lock is held. A worker therefore blocks on its first
            // locked step, the TotalSteps update, until its context is in threadContexts, so it
            // cannot remove itself before being added.
            lock (threadContexts)
            {
                Dictionary<string, IToadConnection> connections = new Dictionary<string, IToadConnection>();
                if (toadConnections != null)
                {
                    foreach (IToadConnection toadConnection in toadConnections)
                    {
                        connections[toadConnection.Identifier] = toadConnection;
                    }
                }

                // Available connections only fill identifiers that were not supplied, so a
                // supplied connection with the same identifier takes precedence.
                foreach (IToadConnection toadConnection in PluginInterface.Implementation.AvailableConnections)
                {
                    if (!connections.ContainsKey(toadConnection.Identifier))
                    {
                        connections[toadConnection.Identifier] = toadConnection;
                    }
                }

                schemaLabel = null;
                foreach (SmartGridConnection gridConnection in model.Connections)
                {
                    IToadConnection toadConnection;
                    if (connections.TryGetValue(gridConnection.ConnectionIdentifier, out toadConnection))
                    {
                        connectionLookup.Add(toadConnection.Name, gridConnection);
                        if (toadConnection.CategoryImage != null)
                        {
                            connectionImages.Add(toadConnection.Name, toadConnection.CategoryImage);
                        }

                        ThreadContext context = new ThreadContext()
                                                    {
                                                        GridConnection = gridConnection,
                                                        Connection = toadConnection,
                                                        Model = model
                                                    };
                        if (schemaLabel == null)
                        {
                            schemaLabel = toadConnection.SchemaLabel;
                        }
                        else if (schemaLabel != toadConnection.SchemaLabel)
                        {
                            schemaLabel = Global.GetString(typeof(SmartGridEngine), "Schema/Database");
                        }

                        // One progress object serves all workers. Each worker adds its own
                        // TotalSteps, so the total starts at zero here.
                        if (process == null)
                        {
                            process = PluginInterface.Implementation.CreateBackgroundProcess();
                            process.Cancelled += delegate
                                                     {
                                                         cancelled = true;
                                                     };
                            process.CanCancel = true;
                            process.TotalSteps = 0;
                            process.FinishedSteps = 0;
                        }
                        started = true;
                        ThreadPool.QueueUserWorkItem(ProcessItem, context);
                        threadContexts.Add(context);
                    }
                }
            }
            // When no model connection resolved, no worker will ever call ProcessConnection, so
            // both events are raised here. OnCompleted then sets waitEvent, releasing
            // WaitForCompletion.
            if (!started)
            {
                OnSchemaReady();
                OnCompleted();
            }
        }

        /// <summary>
        /// Blocks until the completed event sets waitEvent, then waits for the remaining workers.
        /// On the UI thread it pumps messages while it waits, so BeginInvoke callbacks such as
        /// CreateGridBands and OnCompleted can still run.
        /// </summary>
        public void WaitForCompletion()
        {
            // Off the UI thread it blocks without a timeout; on the UI thread it wakes every 20 ms
            // to pump messages, since the event is set by code that runs through BeginInvoke.
            while (!waitEvent.WaitOne(PluginInterface.Implementation.InvokeRequired ? Timeout.Infinite : 20))
            {
                Application.DoEvents();
            }
            // The completed event can be set before every worker has removed itself, so this loop
            // also waits for the list to empty. Each pulse from ProcessConnection wakes it to test
            // again.
            while (threadContexts.Count > 0)
            {
                if (PluginInterface.Implementation.InvokeRequired)
                {
                    // Monitor.Wait needs the caller to hold the lock on threadContexts.
                    lock (threadContexts) Monitor.Wait(threadContexts);
                }
                else
                {
                    lock (threadContexts) Monitor.Wait(threadContexts, 20);
                    Application.DoEvents();
                }
            }
            waitEvent.Close();
        }

        public event EventHandler<LogArgs> Log;

        /// <summary>
        /// Runs on the worker thread that reports the message, so Log handlers are called on
        /// thread-pool threads and must marshal to the UI themselves.
        /// </summary>
        private void OnLog(SmartGridSeverity severity, string message)
        {
            process.Description = message;
            EventHandler<LogArgs> log = Log;
            if (log != null) log(this, new LogArgs(severity, message));
        }

        /// <summary>
        /// Payload of the Log event: the severity and the already formatted message.
        /// </summary>
        public class LogArgs : EventArgs
        {
            public readonly SmartGridSeverity Severity;
            public string Message;

            public LogArgs(SmartGridSeverity severity, string message)
            {
                Severity = severity;
                Message = message;
            }
        }

        public event EventHandler SchemaReady;

        /// <summary>
        /// Raised from several paths: CreateGridBands, Start when nothing ran, ProcessConnection
        /// when no layout was built, and RegenerateSchema.
        /// </summary>
        private void OnSchemaReady()
        {
            EventHandler schemaReady = SchemaReady;
            if (schemaReady != null) schemaReady(this, EventArgs.Empty);
        }

        public event EventHandler Completed;

        /// <summary>
        /// Re-posts itself to the UI thread when called from a worker, because it changes grid
        /// columns and export state.
        /// </summary>
        private void OnCompleted()
        {
            if (PluginInterface.Implementation.InvokeRequired)
            {
                PluginInterface.Implementation.BeginInvoke(new MethodInvoker(OnCompleted));
                return;
            }

            bool errors = false;

            if (!cancelled && gridView != null)
            {
                // sort first two columns if not sorted
                if (gridView != null && gridView.SortedColumns.Count == 0 && gridView.Columns.Count > 1)
                {
                    gridView.Columns[0].SortOrder = ColumnSortOrder.Ascending;
                    gridView.Columns[1].SortOrder = ColumnSortOrder.Ascending;
                }

                // When the view holds exactly two columns, errors are written into an extra error
                // column instead of relying on the cell markers.
                if (gridView.Columns.Count == 2)
                {
                    errors = ShowErrors();
                }
            }

            // An error column clears the export connection. Otherwise the first completed worker's
            // connection is used for export.
            if (errors)
            {
                gridControl.ExportConnection = null;
            }
            else if (gridControl != null && completedContexts != null && completedContexts.Count > 0)
            {
                gridControl.ExportConnection = completedContexts[0].Connection;
            }

            // With an error column, waitEvent is set later by TableOnListChanged, once the table
            // change has gone through, rather than here.
            if (waitEvent != null && !errors)
            {
                waitEvent.Set();
            }
            EventHandler completed = Completed;
            if (completed != null) completed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Collects every distinct error, sorts them and joins their messages with line breaks, for
        /// example "A" and "B" become "A", a newline, then "B". It writes that text into a new
        /// error column on every row and returns true when there was text. Auto-populate is
        /// switched off first, so adding the column does not rebuild the view's columns.
        /// </summary>
        public bool ShowErrors()
        {
            bool error = false;
            StringBuilder builder = new StringBuilder();
            SmartGridError[] errors = GetAllErrors();
            Array.Sort(errors);
            foreach (SmartGridError smartGridError in errors)
            {
                if (builder.Length > 0)
                {
                    builder.AppendLine();
                }
                builder.Append(smartGridError.Message);
            }
            if (builder.Length > 0)
            {
                error = true;
                gridControl.GridView.OptionsBehavior.AutoPopulateColumns = false;
                FastTable table = (FastTable)gridControl.DataSource;
                // Inserted at Count - 1 so the RowContext column stays last, which
                // GetErrorsForRowAndQuery relies on when it reads the final item of a row.
                table.Columns.Insert(table.Columns.Count - 1, new FastColumn("error", typeof(string), Global.GetString(typeof(SmartGridEngine), "Error")));
                foreach (FastRow row in table.Rows)
                {
                    row["error"] = builder.ToString();
                }
                table.ListChanged += TableOnListChanged;
                BandedGridColumn col = new BandedGridColumn()
                                           {
                                               Caption = Global.GetString(typeof(SmartGridEngine), "Error"),
                                               FieldName = "error",
                                               Visible = true
                                           };
                gridControl.GridView.Columns.Add(col);
                ((BandedGridView)gridControl.GridView).Bands[0].Columns.Add(col);
            }
            return error;
        }

        /// <summary>
        /// One-shot handler: it unsubscribes first so later list changes do not repeat it, restores
        /// auto-populate, fits the columns and then releases WaitForCompletion.
        /// </summary>
        private void TableOnListChanged(object sender, ListChangedEventArgs listChangedEventArgs)
        {
            ((FastTable)sender).ListChanged -= TableOnListChanged;
            if (gridControl != null)
            {
                gridControl.GridView.BestFitColumns();
                gridControl.GridView.OptionsBehavior.AutoPopulateColumns = true;
            }
            if (waitEvent != null)
            {
                waitEvent.Set();
            }
        }

        /// <summary>
        /// True while any worker is still registered, including the time it spends in its finally
        /// block.
        /// </summary>
        public bool Processing
        {
            get
            {
                lock (threadContexts)
                {
                    return threadContexts.Count > 0;
                }
            }
        }

        /// <summary>
        /// Only raises the flag; running workers finish their current command before they notice
        /// it. Because the flag is never cleared, no results are merged afterwards.
        /// </summary>
        public void Cancel()
        {
            lock (threadContexts)
            {
                cancelled = true;
            }
        }

        /// <summary>
        /// Worker body for one connection. It opens the connection and, for each schema, switches
        /// to it and runs each query. Stored tables wait in UnprocessedResults until ProcessSchema
        /// places them. Errors are recorded rather than thrown, so the worker always reaches the
        /// removal and ProcessConnection steps at the end.
        /// </summary>
        private void ProcessItem(object state)
        {
            ThreadContext context = (ThreadContext)state;

            try
            {
                OnLog(SmartGridSeverity.Info, Global.GetString(typeof(SmartGridEngine), "Connecting to {0}", context.Connection.Name));
                IDbConnection connection = context.Connection.GetConnection();
                try
                {
                    // Each connection adds 1 step for connecting plus, for each schema, 1 step for
                    // the schema change and 1 per query. With 2 schemas and 3 queries that is 1 +
                    // (1 + 3) * 2 = 9.
                    lock (threadContexts) process.TotalSteps += 1 + (1 + context.Model.Queries.Length) * context.GridConnection.Schemas.Length;
                    lock (threadContexts) process.FinishedSteps += 1;
                    foreach (string schema in context.GridConnection.Schemas)
                    {
                        if (cancelled)
                            break;

                        Dictionary<SmartGridQuery, FastTable> currentResults;
                        lock (threadContexts)
                        {
                            if (!context.UnprocessedResults.TryGetValue(schema, out currentResults))
                            {
                                context.UnprocessedResults[schema] = currentResults = new Dictionary<SmartGridQuery, FastTable>();
                            }
                        }
                        // Starts false for each schema and turns true when any table has been
                        // stored for that schema.
                        bool complete = false;
                        try
                        {
                            OnLog(SmartGridSeverity.Info, Global.GetString(typeof(SmartGridEngine), "Changing {0} to {1}", context.Connection.Name, schema));
                            context.Connection.ChangeSchema(connection, schema);
                            lock (threadContexts) process.FinishedSteps += 1;

                            foreach (SmartGridQuery query in context.Model.Queries)
                            {
                                if (cancelled)
                                    break;
                                OnLog(SmartGridSeverity.Info, Global.GetString(typeof(SmartGridEngine), "Querying {0} schema {1}\n{2}", context.Connection.Name, schema, query.QueryDescription()));
                                // Versions are tried in order. One whose Valid returns false or
                                // throws is skipped, and the first version whose command runs
                                // without throwing ends the loop.
                                foreach (SmartGridVersion version in query.Versions)
                                {
                                    if (cancelled)
                                        break;
                                    try
                                    {
                                        if (!version.Valid(context.Connection, connection, schema))
                                            continue;
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }
                                    try
                                    {
                                        using (IDbCommand command = connection.CreateCommand())
                                        {
                                            if (enableConsoleOutput)
                                            {
                                                ConsoleOutputLine("Using DatabaseCommand " + command.GetType().Name);
                                                ConsoleOutputLine("Creating command parameters");
                                            }
                                            // The command is used only to create the schema,
                                            // connection and now parameters, which the adapter
                                            // binds into the version's query text.
                                            IDataParameter schemaParameter = context.Connection.CreateParameter(command, "schema");
                                            schemaParameter.DbType = DbType.String;
                                            schemaParameter.Value = schema;
                                            IDataParameter connectionParameter = context.Connection.CreateParameter(command, "connection");
                                            connectionParameter.DbType = DbType.String;
                                            connectionParameter.Value = context.Connection.Name;
                                            IDataParameter nowParameter = context.Connection.CreateParameter(command, "now");
                                            nowParameter.DbType = DbType.DateTime;
                                            nowParameter.Value = DateTime.Now;
                                            if (enableConsoleOutput)
                                            {
                                                LogDataParameter(schemaParameter);
                                                LogDataParameter(connectionParameter);
                                                LogDataParameter(nowParameter);
                                            }
                                            using (IFastDataAdapter adapter = context.Connection.Adapter(connection, version.Query, new[] { schemaParameter, connectionParameter, nowParameter }))
                                            {
                                                // Only the first table returned by Fill is kept; any
                                                // further result sets are ignored.
                                                foreach (IFastTable currentResult in adapter.Fill())
                                                {
                                                    FastTable table = (FastTable)currentResult;
                                                    lock (threadContexts)
                                                    {
                                                        currentResults[query] = table;
                                                        complete = true;
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        // Leaves the version loop after the first version that
                                        // ran, even if Fill returned no table.
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        string message = Global.GetString(typeof(SmartGridEngine), "Error on schema {0}: {1}", schema, ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                                        context.Errors.Add(new SmartGridError() { Connection = context.GridConnection, Severity = SmartGridSeverity.Fatal, Message = ex.InnerException != null ? ex.InnerException.Message : ex.Message, Query = query, Schema = schema });
                                        OnLog(SmartGridSeverity.Error, message);
                                    }
                                }
                                if (!complete)
                                {
                                    context.Errors.Add(new SmartGridError() { Connection = context.GridConnection, Severity = SmartGridSeverity.Error, Message = Global.GetString(typeof(SmartGridEngine), "Failed to produce any data"), Query = query, Schema = schema });
                                }
                                lock (threadContexts) process.FinishedSteps += 1;
                            }
                            ProcessSchema(context);
                        }
                        catch (Exception ex)
                        {
                            // Adds this schema's full share of steps, 1 + query count, and the
                            // error carries no query, so it applies to the whole schema.
                            lock (threadContexts) process.FinishedSteps += 1 + model.Queries.Length;
                            string message = Global.GetString(typeof(SmartGridEngine), "Failed to change to schema {0}: {1}", schema, ex.InnerException != null ? ex.InnerException.Message : ex.Message);
                            context.Errors.Add(new SmartGridError() { Connection = context.GridConnection, Severity = SmartGridSeverity.Fatal, Message = message, Schema = schema });
                            OnLog(SmartGridSeverity.Error, message);
                        }
                    }
                }
                finally
                {
                    // Connections supplied through AddConnections are only released, so the caller
                    // can keep using them; connections taken from the available list are also
                    // closed.
                    context.Connection.ReleaseConnection(connection);
                    if (toadConnections == null || !toadConnections.Contains(context.Connection))
                    {
                        context.Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                OnLog(SmartGridSeverity.Error, Global.GetString(typeof(SmartGridEngine), "Failed conecting to {0}", context.Connection.Name));
                // A connect failure is recorded without a schema, so ProcessResult would attach it
                // to rows of any schema of this connection.
                context.Errors.Add(new SmartGridError() { Connection = context.GridConnection, Severity = SmartGridSeverity.Error, Message = ex.Message });
            }
            // Removal comes before ProcessConnection, so that method sees a count of zero when
            // this is the last worker.
            lock (threadContexts)
            {
                threadContexts.Remove(context);
            }

            try
            {
                ProcessConnection(context);
            }
            catch (Exception ex)
            {
                // Exceptions are routed to the host handler, because an exception escaping a
                // thread-pool work item ends the process.
                PluginInterface.Implementation.HandleException(ex, true);
            }
        }

        /// <summary>
        /// Runs after a worker has removed itself. Under the lock, it merges this worker's pending
        /// results if the layout exists. When the worker is the last one, it builds the layout from
        /// all completed workers if needed, merges everything, disposes the progress object and
        /// then raises completion.
        /// </summary>
        private void ProcessConnection(ThreadContext context)
        {
            bool completed = false;
            lock (threadContexts)
            {
                if (!cancelled)
                {
                    completedContexts.Add(context);
                    if (schemaCompleted)
                    {
                        foreach (KeyValuePair<string, Dictionary<SmartGridQuery, FastTable>> pair in context.UnprocessedResults)
                        {
                            ProcessResult(context, pair.Key, pair.Value);
                        }
                        context.UnprocessedResults.Clear();
                    }
                    if (threadContexts.Count == 0)
                    {
                        if (!schemaCompleted)
                        {
                            // With completed set to true, CreateSchemaResults always returns a
                            // dictionary, so the layout is built even when early layout was never
                            // possible.
                            Dictionary<SmartGridQuery, List<FastTable>> schemaResults = CreateSchemaResults(completedContexts, true);
                            CreateSchema(schemaResults);
                            schemaCompleted = true;
                        }
                        foreach (ThreadContext workset in completedContexts)
                        {
                            foreach (KeyValuePair<string, Dictionary<SmartGridQuery, FastTable>> pair in workset.UnprocessedResults)
                            {
                                ProcessResult(workset, pair.Key, pair.Value);
                            }
                            workset.UnprocessedResults.Clear();
                        }
                    }

                    // Wakes WaitForCompletion, which waits on this monitor until threadContexts is
                    // empty.
                    Monitor.Pulse(threadContexts);
                }
                if (threadContexts.Count == 0)
                {
                    if (process != null)
                    {
                        process.Dispose();
                        process = null;
                    }
                    completed = true;
                }
            }

            // Raised outside the lock. If no layout was built, for example after a cancel, the
            // flag is set and both events are posted to the UI thread; otherwise OnCompleted
            // marshals itself.
            if (completed)
            {
                if (!schemaCompleted)
                {
                    schemaCompleted = true;
                    PluginInterface.Implementation.BeginInvoke(delegate()
                                                                   {
                                                                       OnSchemaReady();
                                                                       OnCompleted();
                                                                   });
                }
                else
                {
                    OnCompleted();
                }
            }
        }

        /// <summary>
        /// Groups the pending tables of the given workers by query, across all schemas. Layout may
        /// happen early only when each query already has a table and none has grouping over a
        /// multi-column result, because band keys come only from the tables collected here.
        /// Otherwise it returns null, unless completed forces a result.
        /// </summary>
        private Dictionary<SmartGridQuery, List<FastTable>> CreateSchemaResults(IEnumerable<ThreadContext> list, bool completed)
        {
            Dictionary<SmartGridQuery, List<FastTable>> schemaResults = new Dictionary<SmartGridQuery, List<FastTable>>();
            bool empty = true;
            foreach (ThreadContext thread in list)
            {
                foreach (Dictionary<SmartGridQuery, FastTable> results in thread.UnprocessedResults.Values)
                {
                    foreach (KeyValuePair<SmartGridQuery, FastTable> pair in results)
                    {
                        SmartGridQuery query = pair.Key;
                        List<FastTable> tables;
                        if (!schemaResults.TryGetValue(query, out tables))
                        {
                            schemaResults.Add(query, tables = new List<FastTable>());
                        }
                        if (pair.Value.Columns.Count > 1 && query.Grouping != null && query.Grouping.Length > 0)
                        {
                            empty = false;
                        }
                        tables.Add(pair.Value);
                    }
                }
            }
            if ((empty && schemaResults.Count == model.Queries.Length) || completed)
            {
                return schemaResults;
            }

            return null;
        }

        /// <summary>
        /// Turns one connection and schema's tables into rows of totalResult. The nth row of each
        /// grouping key goes to output row n. For example, rows (A, 1), (A, 2), (B, 3) grouped on
        /// the first column give row 0 with A = 1 and B = 3, and row 1 with A = 2 and B empty. Rows
        /// are shared across queries by the same index.
        /// </summary>
        private void ProcessResult(ThreadContext context, string schema, Dictionary<SmartGridQuery, FastTable> results)
        {
            // One RowContext is shared by every row produced here. It collects this worker's
            // errors that have no schema or match this schema.
            RowContext rowContext = new RowContext();
            foreach (SmartGridError error in context.Errors)
            {
                if (error.Schema == null || error.Schema == schema)
                {
                    rowContext.Errors.Add(error);
                }
            }
            List<object[]> rows = new List<object[]>();
            foreach (SmartGridQuery query in context.Model.Queries)
            {
                int index;
                FastTable queryResult;
                if (queryIndexes.TryGetValue(query, out index) && results.TryGetValue(query, out queryResult))
                {
                    ColumnContext columnContext = (ColumnContext)totalResult.Columns[index].ExtendedProperties["columnContext"];
                    if (columnContext != null)
                    {
                        // A table whose column names or types differ from the reference table adds
                        // an error and contributes no values.
                        if (!MatchingTables(queryResult, columnContext.ReferenceTable))
                        {
                            rowContext.Errors.Add(new SmartGridError()
                                                      {
                                                          Connection = context.GridConnection,
                                                          Message = Global.GetString(typeof(SmartGridEngine), "Column count does not match"),
                                                          Query = query,
                                                          Schema = schema,
                                                          Severity = SmartGridSeverity.Error
                                                      });
                        }
                        else
                        {
                            Dictionary<BandContext, int> repeatingIndex = new Dictionary<BandContext, int>();
                            foreach (FastRow row in queryResult.Rows)
                            {
                                object[] items = row.ItemArray;
                                object[] groupings = new object[columnContext.GroupIndexes.Length];
                                for (int g = 0; g < columnContext.GroupIndexes.Length; g++)
                                {
                                    groupings[g] = Global.ConvertToSystemObject(items[columnContext.GroupIndexes[g]]);
                                }
                                BandContext bandContext = new BandContext(groupings);
                                int repeats;
                                if (repeatingIndex.TryGetValue(bandContext, out repeats))
                                {
                                    repeats++;
                                }
                                else
                                {
                                    repeats = 0;
                                }
                                object[] newRow = GetRow(rows, context, schema, rowContext, repeats);
                                repeatingIndex[bandContext] = repeats;
                                // The band's first column in totalResult. Value columns follow in
                                // ActualColumns order, so start + i is the column of the ith
                                // value.
                                int start = columnContext.BandIndexes[bandContext];
                                for (int i = 0; i < columnContext.ActualColumns.Length; i++)
                                {
                                    newRow[start + i] = Global.ConvertToSystemObject(row[columnContext.ActualColumns[i].ColumnName]);
                                }
                            }
                        }
                    }
                }
            }
            // A connection and schema with no data still gets one row, so its server, schema and
            // errors appear in the grid.
            if (rows.Count == 0)
            {
                GetRow(rows, context, schema, rowContext, 0);
            }
            foreach (object[] row in rows)
            {
                totalResult.AddRowAccepted(row);
            }
            // Kept so RegenerateSchema can lay out and merge these results again.
            context.ProcessedResults.Add(schema, results);
        }

        /// <summary>
        /// Grows the list until index row exists. Each new row is pre-filled with the connection
        /// name, the schema and the shared RowContext in the last slot. For example, an empty list
        /// and row 2 create three rows and return the third.
        /// </summary>
        private object[] GetRow(List<object[]> rows, ThreadContext context, string schema, RowContext rowContext, int row)
        {
            while (rows.Count <= row)
            {
                object[] newRow = new object[totalResult.Columns.Count];
                newRow[0] = context.Connection.Name;
                newRow[1] = schema;
                newRow[newRow.Length - 1] = rowContext;
                rows.Add(newRow);
            }
            return rows[row];
        }

        /// <summary>
        /// Builds the fixed columns, then a block per query that has a table. The first table is
        /// the reference; grouping columns that are not found are dropped. Each distinct grouping
        /// key gets a copy of the value columns, in key order. For example, values x and y with
        /// keys A and B starting at column 2 give A → 2 and B → 4, with columns 2 and 3 for A and 4
        /// and 5 for B.
        /// </summary>
        private void CreateSchema(Dictionary<SmartGridQuery, List<FastTable>> schemaResults)
        {
            totalResult.Columns.Add(new FastColumn("server", typeof(string), Global.GetString(typeof(SmartGridEngine), "Server")));
            totalResult.Columns.Add(new FastColumn("schema", typeof(string), schemaLabel));
            foreach (SmartGridQuery query in model.Queries)
            {
                List<FastTable> schemaQueryResults;
                if (schemaResults.TryGetValue(query, out schemaQueryResults))
                {
                    queryIndexes[query] = totalResult.Columns.Count;
                    FastTable referenceTable = schemaQueryResults[0];
                    string[] grouping = query.Grouping;
                    List<int> groupIndexes = new List<int>();
                    for (int g = 0; g < grouping.Length; g++)
                    {
                        int index = referenceTable.Columns.IndexOf(grouping[g]);
                        if (index >= 0)
                        {
                            groupIndexes.Add(index);
                        }
                    }
                    int[] gi = groupIndexes.ToArray();
                    List<FastColumn> columns = new List<FastColumn>();
                    for (int i = 0; i < schemaQueryResults[0].Columns.Count; i++)
                    {
                        if (!gi.Contains(i))
                            columns.Add(schemaQueryResults[0].Columns[i]);
                    }
                    SortedDictionary<BandContext, int> contexts = new SortedDictionary<BandContext, int>();
                    // The reference table always matches itself, so each query gets at least one
                    // band. Tables that do not match contribute no keys.
                    foreach (FastTable result in schemaQueryResults)
                    {
                        if (MatchingTables(result, referenceTable))
                        {
                            // An empty table still yields an all-DBNull key, so the query gets a
                            // band even without rows.
                            if (result.Rows.Count == 0)
                            {
                                object[] keys = new object[gi.Length];
                                for (int i = 0; i < keys.Length; i++)
                                {
                                    keys[i] = DBNull.Value;
                                }
                                contexts[new BandContext(keys)] = 0;
                            }
                            else
                            {
                                foreach (FastRow row in result.Rows)
                                {
                                    object[] keys = new object[gi.Length];
                                    for (int i = 0; i < gi.Length; i++)
                                    {
                                        keys[i] = Global.ConvertToSystemObject(row[gi[i]]);
                                    }
                                    contexts[new BandContext(keys)] = 0;
                                }
                            }
                        }
                    }
                    ColumnContext context = new ColumnContext()
                                            {
                                                ActualColumns = columns.ToArray(),
                                                BandIndexes = new SortedDictionary<BandContext, int>(),
                                                ReverseIndex = new SortedDictionary<int, BandContext>(),
                                                GroupIndexes = gi,
                                                Query = query,
                                                ReferenceTable = referenceTable
                                            };
                    foreach (KeyValuePair<BandContext, int> pair in contexts)
                    {
                        context.BandIndexes.Add(pair.Key, totalResult.Columns.Count);
                        foreach (FastColumn actualColumn in context.ActualColumns)
                        {
                            string name = actualColumn.ColumnName;
                            if (String.IsNullOrEmpty(name))
                            {
                                // A blank result column name becomes column_ followed by its
                                // absolute index in totalResult.
                                name = String.Format("column_{0}", totalResult.Columns.Count);
                            }
                            context.ReverseIndex[totalResult.Columns.Count] = pair.Key;
                            FastColumn column = totalResult.Columns.Add(name, Global.ConvertToSystemType(actualColumn.DataType), name);
                            column.ExtendedProperties["columnContext"] = context;
                        }
                    }
                }
            }
            // The trailing RowContext column has no ColumnContext, which lets CreateGridBands
            // detect the end of the last query block.
            totalResult.Columns.Add(new FastColumn("context", typeof(RowContext), ""));
            // Grid changes must happen on the UI thread, while this method runs on a worker or
            // under the lock.
            PluginInterface.Implementation.BeginInvoke(new MethodInvoker(CreateGridBands));
        }

        /// <summary>
        /// Tables match when they have the same column count and, position by position, equal names
        /// (case-sensitive) and equal types after conversion to system types.
        /// </summary>
        private static bool MatchingTables(FastTable table1, FastTable table2)
        {
            if (table1.Columns.Count != table2.Columns.Count)
            {
                return false;
            }
            for (int i = 0; i < table1.Columns.Count; i++)
            {
                if (table1.Columns[i].ColumnName != table2.Columns[i].ColumnName || Global.ConvertToSystemType(table1.Columns[i].DataType) != Global.ConvertToSystemType(table2.Columns[i].DataType))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Binds totalResult to the view and builds the band tree on the UI thread, then raises
        /// SchemaReady even when there is no grid. Auto-populate is on only while the data source
        /// is assigned, so the view's columns line up with totalResult's columns by position.
        /// </summary>
        private void CreateGridBands()
        {
            if (gridControl != null)
            {
                gridView.BeginUpdate();
                gridView.Bands.Clear();
                gridView.Columns.Clear();
                gridView.OptionsView.ColumnAutoWidth = false;
                gridView.OptionsBehavior.Editable = false;
                gridView.OptionsBehavior.AutoPopulateColumns = true;
                gridControl.DataSource = totalResult;
                gridView.OptionsBehavior.AutoPopulateColumns = false;
                gridView.RowCellStyle += GridViewOnRowCellStyle;
                gridView.CustomDrawCell += GridViewOnCustomDrawCell;
                gridView.GroupLevelStyle += GridViewOnGroupLevelStyle;
                gridView.CustomColumnDisplayText += GridViewOnCustomColumnDisplayText;

                if (toolTipController == null)
                {
                    toolTipController = new ToolTipController();
                    toolTipController.AddClientControl(gridView.GridControl);
                    toolTipController.GetActiveObjectInfo += ToolTipControllerOnGetActiveObjectInfo;
                }
                foreach (BandedGridColumn column in gridView.Columns)
                {
                    if (column.ColumnEdit != null)
                        column.ColumnEdit.NullText = null;
                }
                GridBand band = gridView.Bands.AddBand(String.Empty);
                band.Fixed = FixedStyle.Left;
                // Server and schema share a left-fixed, unnamed band; the schema column is hidden
                // when the model is fully qualified.
                band.Columns.Add(gridView.Columns[0]);
                band.Columns.Add(gridView.Columns[1]);
                gridView.Columns[0].Visible = true;
                gridView.Columns[1].Visible = !model.IsFullyQualified;
                ColumnContext last = null;
                bool hasBands = false;
                // A query block is turned into bands when the column's ColumnContext changes, so
                // the block is handled on reaching the next block or the trailing context column.
                for (int i = 2; i < totalResult.Columns.Count; i++)
                {
                    FastColumn col = totalResult.Columns[i];
                    ColumnContext current = col.ExtendedProperties["columnContext"] as ColumnContext;
                    if (last != current)
                    {
                        if (last != null)
                        {
                            // bands[k] is the last band created at grouping depth k, and bands[0]
                            // is the query's own band.
                            GridBand[] bands = new GridBand[last.GroupIndexes.Length + 1];
                            bands[0] = gridView.Bands.AddBand(last.Query.Name);
                            BandContext bandContext = null;
                            foreach (KeyValuePair<BandContext, int> pair in last.BandIndexes)
                            {
                                int level;
                                if (bandContext == null)
                                {
                                    level = 0;
                                }
                                else
                                {
                                    // Keys arrive sorted, so the depth of the first difference
                                    // from the previous key shows which part of the tree can be
                                    // reused. For example, (A, 1), (A, 2), (B, 1) under g1 and g2
                                    // give Query > g1 > A > g2 > 1, then 2 under the same g2, then
                                    // B > g2 > 1 under the same g1.
                                    level = bandContext.EqualToLevel(pair.Key);
                                }
                                band = bands[level];
                                // skip the grouping hierarchy that repeats
                                while (level < bands.Length - 1)
                                {
                                    if (band.Children.Count > 0)
                                    {
                                        band = band.Children[0];
                                    }
                                    else
                                    {
                                        // Each grouping depth has one caption band named after the
                                        // grouping column, reused through Children[0]; the value
                                        // bands hang below it.
                                        band = band.Children.AddBand(last.ReferenceTable.Columns[last.GroupIndexes[level]].ColumnName);
                                    }
                                    // bands can overlap because there may be multiple rows at the same level
                                    band = band.Children.AddBand((pair.Key.Values[level] ?? String.Empty).ToString());
                                    level++;
                                    bands[level] = band;
                                    hasBands = true;
                                }
                                // More than one value column also turns band headers on, even
                                // without grouping.
                                if (last.ActualColumns.Length > 1)
                                {
                                    hasBands = true;
                                }
                                for (int newIndex = 0; newIndex < last.ActualColumns.Length; newIndex++)
                                {
                                    // Relies on the grid columns having the same order as
                                    // totalResult's columns, which holds because they were
                                    // auto-populated from it.
                                    BandedGridColumn gridColumn = gridView.Columns[pair.Value + newIndex];
                                    band.Columns.Add(gridColumn);
                                    if (last != null)
                                    {
                                        // Hiding matches the column's caption, the result's column
                                        // name, exactly as listed in the query's HideColumns.
                                        if (last.Query.HideColumns
                                            .Where(x => x == gridColumn.Caption)
                                            .FirstOrDefault() != null)
                                        {
                                            gridColumn.Visible = false;
                                        }
                                        else
                                        {
                                            gridColumn.Visible = true;
                                        }
                                    }
                                }
                                bandContext = pair.Key;
                            }
                        }
                        last = current;
                    }
                }
                if (hasBands)
                {
                    gridView.OptionsView.ShowBands = true;
                }
                else
                {
                    gridView.OptionsView.ShowBands = false;
                }
                gridView.EndUpdate();
            }
            OnSchemaReady();
        }

        /// <summary>
        /// Pads every string value with five trailing spaces.
        /// </summary>
        private void GridViewOnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs args)
        {
            if (args.Value is string)
            {
                args.DisplayText = (string)args.Value + "     ";
            }
        }

        /// <summary>
        /// Even group levels, starting at 0, get a bold font; odd levels keep the default.
        /// </summary>
        private void GridViewOnGroupLevelStyle(object sender, GroupLevelStyleEventArgs args)
        {
            if (args.Level % 2 == 0)
            {
                args.LevelAppearance.Font = new Font(args.LevelAppearance.Font, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Clears IsValid flags left from earlier evaluation failures, so each engine starts with
        /// every format enabled. It tolerates null query and format arrays.
        /// </summary>
        private static void ResetInvalidFormats(SmartGridModel model)
        {
            if (model.Queries != null)
            {
                foreach (SmartGridQuery query in model.Queries)
                {
                    if (query.Formats != null)
                    {
                        foreach (SmartGridFormat format in query.Formats)
                        {
                            format.IsValid = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates one format's boolean expression against a row, with identifiers resolved by
        /// EvaluateIdentifier. A non-boolean result or an EvaluationException disables the format
        /// and stores the message, so later cells skip it and return false at once. Other exception
        /// types are not caught here.
        /// </summary>
        private bool EvaluateFormat(ColumnContext context, int queryIndex, int formatIndex, FastColumn column, int rowIndex)
        {
            SmartGridFormat format = context.Query.Formats[formatIndex];
            if (!format.IsValid) return false;
            Evaluator.Evaluator evaluator = new Evaluator.Evaluator();
            evaluator.SetIdentifierEvaluationHandler(EvaluateIdentifier);
            FastRow row = totalResult.Rows[rowIndex];
            try
            {
                object result = evaluator.Evaluate(new EvaluationContext() { ColumnContext = context, Row = row, Column = column }, new DefaultTokenizer(format.FormatEvaluator));
                if (result is bool)
                {
                    return (bool)result;
                }
                throw new EvaluationException(Global.GetString(typeof(SmartGridEngine), "Formatting rule must be a logical expression"));
            }
            catch (EvaluationException ex)
            {
                format.IsValid = false;
                format.ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds a cell tooltip from the format-rule errors for the cell plus the row's errors for
        /// its query or for no query. The icon follows the first error in sorted order. The tooltip
        /// id joins field name and row handle, so each cell counts as a separate object.
        /// </summary>
        private void ToolTipControllerOnGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (gridView != null && gridView.RowCount > 0)
            {
                BandedGridHitInfo info = gridView.CalcHitInfo(e.ControlMousePosition);
                if (info.HitTest != BandedGridHitTest.RowCell || info.Column == null)
                    return;
                int rowIndex = gridView.GetDataSourceRowIndex(info.RowHandle);
                List<SmartGridError> errors = GetErrorsForLocation(info.Column.FieldName, rowIndex);
                ColumnContext context = (ColumnContext)totalResult.Columns[info.Column.FieldName].ExtendedProperties["columnContext"];
                List<SmartGridError> more = GetErrorsForRowAndQuery(context != null ? context.Query : null, rowIndex);
                if (more.Count > 0)
                {
                    errors.AddRange(more);
                    errors.Sort();
                }
                StringBuilder text = new StringBuilder();
                ToolTipIconType icon = ToolTipIconType.None;
                foreach (SmartGridError smartError in errors)
                {
                    if (text.Length > 0)
                    {
                        text.AppendLine();
                    }
                    else
                    {
                        switch (smartError.Severity)
                        {
                            case SmartGridSeverity.Error:
                            case SmartGridSeverity.Fatal:
                                if (icon == ToolTipIconType.None)
                                {
                                    icon = ToolTipIconType.Error;
                                }
                                break;
                            case SmartGridSeverity.Info:
                                if (icon == ToolTipIconType.None)
                                {
                                    icon = ToolTipIconType.Information;
                                }
                                break;
                            case SmartGridSeverity.Warning:
                                if (icon == ToolTipIconType.None)
                                {
                                    icon = ToolTipIconType.Warning;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    if (!String.IsNullOrEmpty(smartError.Message))
                    {
                        text.Append(smartError.Message);
                    }
                }
                if (text.Length > 0)
                {
                    e.Info = new ToolTipControlInfo(String.Format("{0}-{1}", info.Column.FieldName, info.RowHandle), text.ToString(), icon);
                }
            }
        }

        private void GridViewOnCustomDrawCell(object sender, RowCellCustomDrawEventArgs args)
        {
            if (gridView == null)
                return;
            string fieldName = args.Column.FieldName;
            if (fieldName == "server")
            {
                int rowIndex = gridView.GetDataSourceRowIndex(args.RowHandle);
                FastRow row = totalResult.Rows[rowIndex];
                Image icon = null;
                if (connectionImages.TryGetValue((string)row[0], out icon))
                {
                    // The icon is centred vertically, and the same gap is used as horizontal
                    // padding. For a 20-pixel-high cell and a 16-pixel icon the gap is 2.
                    // Near-aligned text puts the icon at Right - 2 - 16; other alignments put it
                    // at Left + 2.
                    int top = args.Bounds.Top + (args.Bounds.Height - icon.Height) / 2;
                    int left;
                    switch (args.Appearance.GetTextOptions().HAlignment)
                    {
                        case HorzAlignment.Near:
                            left = args.Bounds.Right - (args.Bounds.Height - icon.Height)/2 - icon.Size.Width;
                            break;
                        default:
                            left = args.Bounds.Left + (args.Bounds.Height - icon.Height)/2;
                            break;
                    }
                    args.Graphics.FillRectangle(args.Appearance.GetBackBrush(args.Cache), args.Bounds);
                    args.Graphics.DrawImage(icon, left, top, icon.Width, icon.Height);
                    // Handled is left false, so default painting continues after the icon is
                    // drawn, with a transparent back colour.
                    args.Appearance.BackColor = Color.Transparent;
                }
            }
            else
            {
                // Only the first format-rule error in sorted order marks the cell. A severity with
                // no image stops the loop.
                List<SmartGridError> errors = GetErrorsForLocation(fieldName, gridView.GetDataSourceRowIndex(args.RowHandle));
                foreach (SmartGridError error in errors)
                {
                    Image errorImage = GetErrorImage(error);
                    if (errorImage == null)
                        break;

                    GridCellInfo cell = (GridCellInfo)args.Cell;
                    cell.ViewInfo.ErrorIconText = error.Message;
                    cell.ViewInfo.ShowErrorIcon = true;
                    cell.ViewInfo.FillBackground = true;
                    cell.ViewInfo.ErrorIcon = errorImage;
                    cell.ViewInfo.CalcViewInfo(args.Graphics);
                    break;
                }
            }
        }

        /// <summary>
        /// Maps each severity to its 16-pixel image; a severity not listed returns null.
        /// </summary>
        private static Image GetErrorImage(SmartGridError error)
        {
            Image errorImage = null;
            switch (error.Severity)
            {
                case SmartGridSeverity.Error:
                    errorImage = Resources.error16;
                    break;
                case SmartGridSeverity.Fatal:
                    errorImage = Resources.critical16;
                    break;
                case SmartGridSeverity.Info:
                    errorImage = Resources.information16;
                    break;
                case SmartGridSeverity.Normal:
                    errorImage = Resources.normal16;
                    break;
                case SmartGridSeverity.Warning:
                    errorImage = Resources.warning16;
                    break;
            }
            return errorImage;
        }

        /// <summary>
        /// Returns the row's errors that carry no query or the given query, sorted. A null query
        /// keeps only the general errors. The RowContext is read from the last item of the row.
        /// </summary>
        private List<SmartGridError> GetErrorsForRowAndQuery(SmartGridQuery query, int rowIndex)
        {
            List<SmartGridError> errors = new List<SmartGridError>();
            FastRow row = totalResult.Rows[rowIndex];
            RowContext context = (RowContext)row[row.ItemArray.Length - 1];
            foreach (SmartGridError smartGridError in context.Errors)
            {
                if (smartGridError.Query == null)
                {
                    errors.Add(smartGridError);
                }
                else if (smartGridError.Query == query)
                {
                    errors.Add(smartGridError);
                }
            }
            errors.Sort();
            return errors;
        }

        /// <summary>
        /// Returns the first format of the column's query that lists this column's caption and
        /// whose expression is true for the row. Formats with no column list never match here.
        /// </summary>
        internal SmartGridFormat GetFormatForLocation(string fieldName, int rowIndex)
        {
            SmartGridFormat format = null;
            FastColumn column = totalResult.Columns[fieldName];
            if (column == null)
                return null;
            ColumnContext context = column.ExtendedProperties["columnContext"] as ColumnContext;
            if (context != null)
            {
                FastRow row = totalResult.Rows[rowIndex];
                int queryIndex = Array.IndexOf(model.Queries, context.Query);
                int formatIndex = 0;
                foreach (SmartGridFormat smartGridFormat in context.Query.Formats)
                {
                    if (smartGridFormat.FormatColumns != null && smartGridFormat.FormatColumns.Contains(column.Caption) && EvaluateFormat(context, queryIndex, formatIndex, column, rowIndex))
                    {
                        format = smartGridFormat;
                        break;
                    }
                    formatIndex++;
                }
            }
            return format;
        }

        /// <summary>
        /// Re-enables the format and evaluates it on each row until one fails. The column is the
        /// first one named in CellsColumns, or else the first query column when none are named. It
        /// returns false when there are no query columns or the named column is missing, and true
        /// without evaluating when the format belongs to a different query.
        /// </summary>
        public Boolean ValidateFormat(SmartGridFormat format)
        {
            if (totalResult.Columns.Count <= 2)
                return false;
            FastColumn column = null;
            if (format.CellsColumns != null && format.CellsColumns.Length > 0)
            {
                column = totalResult.Columns[format.CellsColumns[0]];
            }
            else if (column == null)
            {
                column = totalResult.Columns[2];
            }
            if (column != null)
            {
                format.IsValid = true;
                ColumnContext context = column.ExtendedProperties["columnContext"] as ColumnContext;
                if (context != null)
                {
                    var formats = context.Query.Formats;
                    int formatIndex = Array.FindIndex(formats, candidate => candidate == format);
                    if (formatIndex > -1)
                    {
                        for (int rowIndex = 0; totalResult.Rows.Count > rowIndex; rowIndex++)
                        {
                            EvaluateFormat(context, 0, formatIndex, column, rowIndex);
                            if (!format.IsValid)
                                break;
                        }
                    }
                }
                return format.IsValid;
            }
            return false; 
        }

        /// <summary>
        /// Turns format rules into errors for one cell. A rule counts when it lists the column's
        /// caption, has a severity other than Normal and evaluates to true. The error takes its
        /// connection from the row's server name and its schema from column 1. Out-of-range rows
        /// and unknown fields return an empty list.
        /// </summary>
        private List<SmartGridError> GetErrorsForLocation(string fieldName, int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= totalResult.Rows.Count)
            {
                return new List<SmartGridError>();
            }
            FastColumn column = totalResult.Columns[fieldName];
            List<SmartGridError> errors = new List<SmartGridError>();
            if (column == null)
                return errors;
            ColumnContext context = column.ExtendedProperties["columnContext"] as ColumnContext;
            if (context != null)
            {
                FastRow row = totalResult.Rows[rowIndex];
                int queryIndex = Array.IndexOf(model.Queries, context.Query);
                int formatIndex = 0;
                foreach (SmartGridFormat smartGridFormat in context.Query.Formats)
                {
                    if (smartGridFormat.FormatColumns != null && smartGridFormat.FormatColumns.Contains(column.Caption))
                    {
                        if (smartGridFormat.Severity != SmartGridSeverity.Normal && EvaluateFormat(context, queryIndex, formatIndex, column, rowIndex))
                        {
                            errors.Add(new SmartGridError() { Connection = connectionLookup[(string)row[0]], Message = smartGridFormat.Message, Query = context.Query, Schema = (string)row[1], Severity = smartGridFormat.Severity });
                        }
                    }
                    formatIndex++;
                }
            }
            errors.Sort();
            return errors;
        }

        /// <summary>
        /// The first true format sets the colours. A format with no column list applies to every
        /// column of its query. The first row error in sorted order then overrides the background:
        /// Error and Fatal give light coral, Warning gives light salmon, and other severities
        /// change nothing.
        /// </summary>
        private void GridViewOnRowCellStyle(object sender, RowCellStyleEventArgs args)
        {
            FastColumn column = totalResult.Columns[args.Column.FieldName];
            if (column == null || gridView == null || gridView.RowCount == 0)
            {
                return;
            }
            ColumnContext context = column.ExtendedProperties["columnContext"] as ColumnContext;
            int rowIndex = gridView.GetDataSourceRowIndex(args.RowHandle);
            List<SmartGridError> errors = GetErrorsForRowAndQuery(context != null ? context.Query : null, rowIndex);
            if (context != null)
            {
                int queryIndex = Array.IndexOf(model.Queries, context.Query);
                int formatIndex = -1;
                foreach (SmartGridFormat format in context.Query.Formats)
                {
                    formatIndex++;
                    if (format.FormatColumns != null && format.FormatColumns.Length > 0)
                    {
                        bool found = false;
                        foreach (string s in format.FormatColumns)
                        {
                            if (column.Caption == s)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                            continue;
                    }

                    if (EvaluateFormat(context, queryIndex, formatIndex, column, rowIndex))
                    {
                        args.Appearance.BackColor = format.BackgroundColor;
                        args.Appearance.ForeColor = format.ForegroundColor;
                        break;
                    }
                }
            }
            foreach (SmartGridError error in errors)
            {
                switch (error.Severity)
                {
                    case SmartGridSeverity.Error:
                    case SmartGridSeverity.Fatal:
                        args.Appearance.BackColor = Color.LightCoral;
                        break;
                    case SmartGridSeverity.Warning:
                        args.Appearance.BackColor = Color.LightSalmon;
                        break;
                    default:
                        break;
                }
                break;
            }
        }

        /// <summary>
        /// Scans each cell and each query of each row, so format expressions run once per cell. The
        /// set removes repeats as far as SmartGridError equality allows; row errors are shared
        /// instances across the rows of one connection and schema.
        /// </summary>
        public SmartGridError[] GetAllErrors()
        {
            HashSet<SmartGridError> errors = new HashSet<SmartGridError>();
            for (int i = 0; i < totalResult.Rows.Count; i++)
            {
                foreach (FastColumn column in totalResult.Columns)
                {
                    foreach (var smartGridError in GetErrorsForLocation(column.ColumnName, i))
                    {
                        errors.Add(smartGridError);
                    }
                }
                foreach (SmartGridQuery query in model.Queries)
                {
                    foreach (SmartGridError gridError in GetErrorsForRowAndQuery(query, i))
                    {
                        errors.Add(gridError);
                    }
                }
            }
            return errors.ToArray();
        }

        /// <summary>
        /// Per-worker state. The worker writes Errors and UnprocessedResults; others read them
        /// after it finishes or under the lock.
        /// </summary>
        private class ThreadContext
        {
            public SmartGridConnection GridConnection;
            public IToadConnection Connection;
            /// <summary>
            /// Schema → query → first returned table, waiting for the layout and merge;
            /// ProcessResult moves each entry to ProcessedResults.
            /// </summary>
            public Dictionary<string, Dictionary<SmartGridQuery, FastTable>> UnprocessedResults = new Dictionary<string, Dictionary<SmartGridQuery, FastTable>>();
            public Dictionary<string, Dictionary<SmartGridQuery, FastTable>> ProcessedResults = new Dictionary<string, Dictionary<SmartGridQuery, FastTable>>();
            public List<SmartGridError> Errors = new List<SmartGridError>();
            public SmartGridModel Model;
        }

        /// <summary>
        /// Grouping key of one band. Null and DBNull count as equal and sort before any value;
        /// other values compare through the left side's IComparable. Keys of different lengths
        /// throw.
        /// </summary>
        private class BandContext : IComparable
        {
            public readonly object[] Values;

            public BandContext(object[] values)
            {
                Values = values;
            }

            public int CompareTo(object obj)
            {
                BandContext context = (BandContext)obj;
                if (context.Values.Length != Values.Length)
                {
                    throw new InvalidCastException("Missing values");
                }
                for (int i = 0; i < Values.Length; i++)
                {
                    bool dbNull = context.Values[i] == null || context.Values[i] is DBNull;
                    if (Values[i] == null || Values[i] is DBNull)
                    {
                        if (!dbNull)
                            return -1;
                    }
                    else
                    {
                        if (dbNull)
                            return 1;
                        int comp = ((IComparable)Values[i]).CompareTo(context.Values[i]);
                        if (comp != 0)
                            return comp;
                    }
                }
                return 0;
            }

            /// <summary>
            /// Returns the index of the first differing value, or the length when all are equal.
            /// For example, (A, 1) against (A, 2) gives 1.
            /// </summary>
            public int EqualToLevel(BandContext other)
            {
                if (other.Values.Length != Values.Length)
                {
                    throw new InvalidCastException("Missing values");
                }
                for (int i = 0; i < Values.Length; i++)
                {
                    bool dbNull = other.Values[i] == null || other.Values[i] is DBNull;
                    if (Values[i] == null || Values[i] is DBNull)
                    {
                        if (!dbNull)
                            return i;
                    }
                    else
                    {
                        if (dbNull)
                            return i;
                        int comp = ((IComparable)Values[i]).CompareTo(other.Values[i]);
                        if (comp != 0)
                            return i;
                    }
                }
                return Values.Length;
            }

            public override bool Equals(object obj)
            {
                BandContext other = (BandContext)obj;
                return CompareTo(other) == 0;
            }

            /// <summary>
            /// Sums the hash codes of the non-null values.
            /// </summary>
            public override int GetHashCode()
            {
                int hash = 0;
                foreach (object o in Values)
                {
                    if (o != null)
                    {
                        hash += o.GetHashCode();
                    }
                }
                return hash;
            }
        }

        /// <summary>
        /// Layout of one query's block, shared by every column in it. BandIndexes maps a key to its
        /// first column, ReverseIndex maps a column back to its key, and GroupIndexes are positions
        /// in ReferenceTable. ActualColumns are the reference table's non-grouping columns.
        /// </summary>
        private class ColumnContext
        {
            public SmartGridQuery Query;
            public SortedDictionary<BandContext, int> BandIndexes;
            public SortedDictionary<int, BandContext> ReverseIndex;
            public int[] GroupIndexes;
            public FastTable ReferenceTable;
            public FastColumn[] ActualColumns;
        }

        /// <summary>
        /// Errors for one connection and schema, shared by every row that ProcessResult produced
        /// for it.
        /// </summary>
        private class RowContext
        {
            public List<SmartGridError> Errors = new List<SmartGridError>();
        }

        /// <summary>
        /// Tag passed through the evaluator so EvaluateIdentifier knows the row and column being
        /// formatted.
        /// </summary>
        private class EvaluationContext
        {
            public ColumnContext ColumnContext;
            public FastRow Row;
            public FastColumn Column;
        }

        ~SmartGridEngine()
        {
            Dispose(false);
        }

        /// <summary>
        /// Matches column_N in any case. N counts from 1 within the band's value columns.
        /// </summary>
        private static readonly Regex findFixed = new Regex("^column_([0-9]+)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Resolves an identifier in a format expression. column, schema and connection are
        /// keywords. Otherwise it tries a positional column_N, then a value column of the same band
        /// by case-insensitive name, then a grouping column, which returns the band's key value.
        /// For example, with the band starting at 6, column_2 reads values[7].
        /// </summary>
        private object EvaluateIdentifier(object tag, string identifier)
        {
            EvaluationContext context = (EvaluationContext)tag;
            if (identifier == "column")
            {
                return context.Row[context.Column];
            }
            if (identifier == "schema")
            {
                return context.Row[1];
            }
            if (identifier == "connection")
            {
                return context.Row[0];
            }
            {
                object[] values = context.Row.ItemArray;
                ColumnContext columnContext = (ColumnContext)totalResult.Columns[queryIndexes[context.ColumnContext.Query]].ExtendedProperties["columnContext"];
                BandContext bandContext = columnContext.ReverseIndex[context.Row.Table.Columns.IndexOf(context.Column)];
                int start = columnContext.BandIndexes[bandContext];

                Match m = findFixed.Match(identifier);
                if (m.Success)
                {
                    return values[start + int.Parse(m.Groups[1].Value) - 1];
                }

                for (int i = 0; i < columnContext.ActualColumns.Length; i++)
                {
                    if (String.Compare(columnContext.ActualColumns[i].ColumnName, identifier, true) == 0)
                    {
                        return values[start + i];
                    }
                }
                for (int i = 0; i < columnContext.GroupIndexes.Length; i++)
                {
                    if (String.Compare(columnContext.ReferenceTable.Columns[columnContext.GroupIndexes[i]].ColumnName, identifier, true) == 0)
                    {
                        return bandContext.Values[i];
                    }
                }
            }
            // Reached when no keyword, positional name, value column or grouping column matches;
            // Evaluate wraps it in an EvaluationException, so EvaluateFormat disables the format.
            throw new InvalidExpressionException(Global.GetString(typeof(SmartGridEngine), "No column named {0}", identifier));
        }

        /// <summary>
        /// Runs after each schema on the worker. The first worker whose own results permit early
        /// layout builds it, with the flag checked again under the lock. The worker then merges its
        /// pending rows.
        /// </summary>
        private void ProcessSchema(ThreadContext context)
        {
            if (!cancelled && !schemaCompleted)
            {
                lock (threadContexts)
                {
                    if (!schemaCompleted)
                    {
                        Dictionary<SmartGridQuery, List<FastTable>> schemaResults = CreateSchemaResults(new[] { context }, false);
                        if (schemaResults != null)
                        {
                            CreateSchema(schemaResults);
                            schemaCompleted = true;
                        }
                    }
                }
            }
            // Rows go into the shared total table under the lock, as in ProcessConnection. When
            // another thread sets the flag after this check, ProcessConnection flushes them.
            lock (threadContexts)
            {
                if (schemaCompleted)
                {
                    foreach (KeyValuePair<string, Dictionary<SmartGridQuery, FastTable>> pair in context.UnprocessedResults)
                    {
                        ProcessResult(context, pair.Key, pair.Value);
                    }
                    context.UnprocessedResults.Clear();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cancels the workers, drops event subscribers and detaches grid handlers. From the
        /// finalizer only the workers are cancelled, since the grid objects may already be
        /// finalized and belong to the UI thread.
        /// </summary>
        private void Dispose(bool dispose)
        {
            // Stops workers first, so none keep merging into a table whose grid is being detached.
            Cancel();
            Completed = null;
            SchemaReady = null;
            if (dispose && gridView != null)
            {
                gridView.RowCellStyle -= GridViewOnRowCellStyle;
                gridView.CustomDrawCell -= GridViewOnCustomDrawCell;
                gridView.GroupLevelStyle -= GridViewOnGroupLevelStyle;
                gridView.CustomColumnDisplayText -= GridViewOnCustomColumnDisplayText;
                gridView = null;
            }
            gridControl = null;
            if (dispose && toolTipController != null)
            {
                toolTipController.Dispose();
                toolTipController = null;
            }
        }

        /// <summary>
        /// Needs to be called before Start, which reads the array once when it resolves
        /// connections.
        /// </summary>
        public void AddConnections(IToadConnection[] toadConnections)
        {
            this.toadConnections = toadConnections;
        }

        /// <summary>
        /// Replays all merged results into a fresh table. It moves them back to pending, clears the
        /// layout, rebuilds it from every completed worker, raises SchemaReady and re-merges the
        /// rows, all under the lock. CreateSchema also posts CreateGridBands, which raises
        /// SchemaReady again later.
        /// </summary>
        public void RegenerateSchema()
        {
            lock (threadContexts)
            {
                foreach (ThreadContext threadContext in completedContexts)
                {

                    foreach (KeyValuePair<string, Dictionary<SmartGridQuery, FastTable>> keyValuePair in threadContext.ProcessedResults)
                        threadContext.UnprocessedResults.Add(keyValuePair.Key, keyValuePair.Value);

                    threadContext.ProcessedResults.Clear();
                }
                queryIndexes.Clear();
                cachedEvaluates.Clear();
                schemaCompleted = false;
                // The old table is disposed before the layout is rebuilt, so nothing may still be
                // reading its rows.
                totalResult.Dispose();
                totalResult = new FastTable();
                Dictionary<SmartGridQuery, List<FastTable>> schemaResults = CreateSchemaResults(completedContexts, true);
                CreateSchema(schemaResults);
                schemaCompleted = true;

                OnSchemaReady();
                foreach (var workset in completedContexts)
                {
                    foreach (var pair in workset.UnprocessedResults)
                    {
                        ProcessResult(workset, pair.Key, pair.Value);
                    }
                    workset.UnprocessedResults.Clear();
                }
                OnCompleted();
            }

        }

        /// <summary>
        /// Returns the query that owns the column at this index, or null for server, schema,
        /// context and error columns.
        /// </summary>
        public SmartGridQuery QueryForColumn(int columnIndex)
        {
            if (totalResult.Columns[columnIndex] != null)
            {
                var column = totalResult.Columns[columnIndex];
                ColumnContext context = (ColumnContext)column.ExtendedProperties["columnContext"];
                if (context != null)
                {
                    return context.Query;
                }
                return null;
            }
            return null;

        }
    }
}
