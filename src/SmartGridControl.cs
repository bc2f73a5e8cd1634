/*
 * Hosts a query grid inside a document window of the plugin host. InitializeDocument builds the
 * banded grid and wires up the document's action events. A model then arrives through
 * CreateDocument, OpenFile or EditModel. Every change to the model ends in RefreshData, which
 * replaces the running engine with a new one over the same grid and shows the progress panel until
 * the schema is ready. Saving serializes the model with a SoapFormatter, together with a cropped
 * image of the grid as a preview. The optional auto-refresh timer restarts each time the engine
 * completes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Torritix.Toad.Interface;
using Torritix.Toad.SmartGrid.Model;
using Torritix.Toad.SmartGrid.Wizard;

namespace Torritix.Toad.SmartGrid {
	public class SmartGridControl : XtraUserControl, IDocumentClient {
		private SmartGridModel model;
		private IGridControl gridControl;
		private IDocumentControl document;
        private HashSet<RepositoryItem> coupledRepositoryEditors = new HashSet<RepositoryItem>();
        
        /// <summary>
        /// At most one engine exists at a time. RefreshData and Dispose both dispose the current
        /// engine before dropping it.
        /// </summary>
        private SmartGridEngine engine;

        /// <summary>
        /// Flipped by RunAutorefresh. While it is true, each completed engine run restarts
        /// refreshTimer.
        /// </summary>
        public bool autoRefreshEnable = false;

        #region Controls
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel;
        private Timer refreshTimer;
        private System.ComponentModel.IContainer components;
        #endregion

		public SmartGridControl() {
			this.InitializeComponent();
		}
        
		/// <summary>
		/// Must run before a model is assigned, because AssignModel, OpenFile and the handlers all
		/// use the document and gridControl set here.
		/// </summary>
		public void InitializeDocument(IDocumentControl document) {
			this.document = document;

			this.Dock = DockStyle.Fill;
			this.Parent = document.Control;
            
			gridControl = PluginInterface.Implementation.CreateBandedViewControl();
			gridControl.Control.Dock = DockStyle.Fill;
			gridControl.Control.Parent = this;
            gridControl.GridView.DoubleClick += new EventHandler(GridView_DoubleClick);
            BarButtonItem popupItem = new BarButtonItem();
            popupItem.Caption = "Show Report";
            popupItem.ItemClick += new ItemClickEventHandler(popupItem_ItemClick);
            gridControl.CustomPopupMenu.AddItem(popupItem);	
                
			document.Caption = Global.GetString(typeof(SmartGridControl), "Multi DB Query");
			document.InvokeAction += new EventHandler<DocumentActionArgs>(DocumentOnInvokeAction);
			document.QueryAction += new EventHandler<DocumentActionQueryArgs>(DocumentOnQueryAction);
			document.FilterForSave = Global.GetString(typeof(SmartGridControl), "Multi DB Query (*.tsg)|*.tsg");
			document.SupportsFiles = true;

            progressPanel.BringToFront();
            CenterProgress();
		}
        
        /// <summary>
        /// Opens the query editor for the query behind a double-clicked data cell. On OK, the
        /// edited query replaces the original in the model and everything is refreshed.
        /// </summary>
        private void GridView_DoubleClick(object sender, EventArgs e) {
            Point pt = gridControl.GridView.GridControl.PointToClient(MousePosition);
            GridHitInfo hitInfo = gridControl.GridView.CalcHitInfo(pt);
            if (hitInfo.InRow || hitInfo.InRowCell) {
                if (hitInfo.Column == null) {
                    return;
                }
                SmartGridQuery query = engine.QueryForColumn(hitInfo.Column.AbsoluteIndex);
                if (query != null) {
                    IToadConnection[] availConnections = PluginInterface.Implementation.AvailableConnections;

                    // Uses the first model connection whose identifier matches an available host
                    // connection, together with its first schema. It returns after that dialog
                    // whatever the result, and does nothing if no connection matches.
                    foreach (SmartGridConnection c in model.Connections) {
                        foreach (IToadConnection con in availConnections) {
                            if (con.Identifier == c.ConnectionIdentifier) {
                                // The form edits a clone, so cancelling leaves the model's query
                                // unchanged.
                                using (SmartGridQueryForm form =
                                    new SmartGridQueryForm(con, c.Schemas[0], (SmartGridQuery)query.Clone())) {
                                    if (form.ShowDialog() == DialogResult.OK) {
                                        // The query is found by position so the replacement keeps
                                        // its place. If it is no longer in the list, nothing
                                        // changes.
                                        int index = model.Queries.ToList().IndexOf(query);
                                        if (index > -1) {
                                            model.Queries[index] = form.GetQuery();
                                            document.IsModified = true;
                                            RefreshData();
                                        }
                                    }
                                }
                                return;
                            }
                        }
                    }
                }
            }
        }


		#region handling of commandbar items (menu, toolbar)
		private void popupItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			PrintData();
		}
		#endregion

		#region document interface
		/// <summary>
		/// Sets Available only for the listed operations and leaves other operations untouched.
		/// </summary>
		private void DocumentOnQueryAction(object sender, DocumentActionQueryArgs documentActionQueryArgs) {
            switch (documentActionQueryArgs.Operation) {
                case "Refresh":
                case "Print":
                case "PrintPreview":
                case "Open":
                case "Save":
                case "SaveAs":
                    documentActionQueryArgs.Available = true;
                    break;
            }
        }

		private void DocumentOnInvokeAction(object sender, DocumentActionArgs documentActionArgs) {
            switch (documentActionArgs.Operation) {
                case "Refresh":
                    RefreshData();
                    break;
                case "PrintPreview":
                case "Print":
                    PrintData();
                    break;
                case "Open":
                    OpenFile((string)documentActionArgs.Argument);
                    break;
                case "Save":
                case "SaveAs":
                    SaveFile((string)documentActionArgs.Argument);
                    break;
            }
        }
		#endregion

		#region data handling
        private void PrintData() {
            PrintReportDataTable report = new PrintReportDataTable(Name, model, gridControl.GridView);
            report.ShowPreviewDialog();
        }


        /// <summary>
        /// Deletes any existing file, stores a preview image in the model, then serializes the
        /// whole model to the path.
        /// </summary>
        private void SaveFile(string file) {
            if (File.Exists(file)) {
                File.Delete(file);
            }

            try {

            
                // Cleared first so that an export or imaging failure, which the empty catch
                // swallows, saves no preview instead of an older one.
                model.Preview = null;

                MemoryStream memStream = new MemoryStream();
                ImageExportOptions options = new ImageExportOptions();
                options.Format = System.Drawing.Imaging.ImageFormat.Png;
                options.PageRange = "1";

                gridControl.GridView.Export(ExportTarget.Image, memStream, options);
                memStream.Seek(0, SeekOrigin.Begin);
                // create Image from it
                Image img = Image.FromStream(memStream);
                // Taller images keep only their top 500 pixels, without scaling, so an 800×1200
                // export becomes an 800×500 preview.
                if (img.Size.Height > 500) {
                    Bitmap bitmap = new Bitmap(img.Size.Width, 500);
                    using (Graphics g = Graphics.FromImage(bitmap)) {
                        g.DrawImageUnscaled(img, 0, 0);
                    }
                    img.Dispose();
                    img = bitmap;
                }

                model.Preview = img;
            }
            catch { }
            
            using (Stream fileStream = File.Create(file)) {
                SoapFormatter formatter = new SoapFormatter();
                formatter.Serialize(fileStream, model);
            }

            document.IsModified = false;
        }


		private void OpenFile(string file) {
			// The loaded model matches the file, so the document is marked unmodified before the
			// grid is rebuilt.
			model = SmartGridModel.LoadModel(file);

            document.IsModified = false;
			RefreshData();
		}

        /// <summary>
        /// Disposing the old engine first keeps two engines from filling the same grid. The
        /// progress panel stays visible until SchemaReady fires.
        /// </summary>
        private void RefreshData() {
            if (engine != null) {
                engine.Dispose();
                engine = null;
            }
            progressPanel.Visible = true;
            engine = new SmartGridEngine(model, gridControl);
            engine.SchemaReady += new EventHandler(EngineOnSchemaReady);
            engine.Completed += new EventHandler(engine_Completed);
            
            engine.Start();
        }

        private void EngineOnSchemaReady(object sender, EventArgs eventArgs) {
            progressPanel.Visible = false;
        }

        /// <summary>
        /// Starting the timer only after a run finishes means the next refresh waits a full
        /// interval after completion.
        /// </summary>
        void engine_Completed(object sender, EventArgs e) {
            if (autoRefreshEnable)
                refreshTimer.Start();

        }

		#endregion

		#region GUI event handling
        /// <summary>
        /// Creates a host document for this control type, assigns the model and shows the document.
        /// AssignModel relies on the document already being set by InitializeDocument.
        /// </summary>
        public static void CreateDocument(SmartGridModel model) {
			IDocumentControl control = PluginInterface.Implementation.CreateDocumentControl(typeof(SmartGridControl));
			((SmartGridControl)control.ClientControl).AssignModel(model);
			control.ShowDocument();
		}

		private void AssignModel(SmartGridModel smartGridModel) {
			this.model = smartGridModel;
			document.IsModified = true;
			RefreshData();
		}

		public void EditModel() {
			using (SmartGridWizardForm form = new SmartGridWizardForm(model)) {
				form.SetStartPage(1);
				if (form.ShowDialog(this) == DialogResult.OK) {
					model = form.GetModel();
					document.IsModified = true;
					RefreshData();
				}
			}
        }
		#endregion

        /// <summary>
        /// Converts seconds to milliseconds, so 30 becomes 30000. It then flips autoRefreshEnable
        /// and starts or stops the timer to match the new value.
        /// </summary>
        public void RunAutorefresh(int interval)
        {
            refreshTimer.Interval = interval*1000;
            if (autoRefreshEnable = !autoRefreshEnable)
                refreshTimer.Start();
            else
                refreshTimer.Stop();
        }

        /// <summary>
        /// Fires once per cycle: the timer stops here and engine_Completed starts it again.
        /// </summary>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            RefreshData();
            refreshTimer.Stop();
        }

        private void CenterProgress() {
            // Centers the animation. A 716-pixel panel gives 358 − 57 = 301. Narrower panels,
            // around 114 pixels or less, keep their previous offset.
            int x = (progressPanel.Width / 2) - 57; // initial width, ~114
            if (x > 0) {
                progressPanel.ImageHorzOffset = x;
            }
        }

        private void progressPanel_Resize(object sender, EventArgs e) {
            CenterProgress();
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
            // The engine is disposed on both the disposing and the finalizer paths.
            if (engine != null) {
                engine.Dispose();
                engine = null;
            }
            
            if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.progressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // progressPanel
            // 
            this.progressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel.Appearance.Options.UseBackColor = true;
            this.progressPanel.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.progressPanel.AppearanceCaption.Options.UseFont = true;
            this.progressPanel.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.progressPanel.AppearanceDescription.Options.UseFont = true;
            this.progressPanel.Description = "Fetching initial grid layout...";
            this.progressPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressPanel.Location = new System.Drawing.Point(0, 0);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new System.Drawing.Size(716, 576);
            this.progressPanel.TabIndex = 0;
            this.progressPanel.Resize += new System.EventHandler(this.progressPanel_Resize);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 10000;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // SmartGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressPanel);
            this.Name = "SmartGridControl";
            this.Size = new System.Drawing.Size(716, 576);
            this.ResumeLayout(false);

		}
		#endregion

	}
}
