namespace Torritix.Toad.SmartGrid.Wizard
{
	partial class SmartGridQueryForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (engine != null)
				engine.Dispose();
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmartGridQueryForm));
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			this.tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.queryPage = new DevExpress.XtraTab.XtraTabPage();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.panelFormatting = new DevExpress.XtraEditors.PanelControl();
			this.popupContainerControl = new DevExpress.XtraEditors.PopupContainerControl();
			this.formatList = new DevExpress.XtraTreeList.TreeList();
			this.conditionColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
			this.columnsColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemColumns = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
			this.foregroundColor = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemColorEdit = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
			this.backgroundColor = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.severityColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemSeverity = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.imageList = new System.Windows.Forms.ImageList();
			this.messageColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.toolTipController = new DevExpress.Utils.ToolTipController();
			this.listMover = new TreeListMover();
			this.formattingPanel = new DevExpress.XtraEditors.PanelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.formattingLabel = new DevExpress.XtraEditors.LabelControl();
			this.conditionPanel = new DevExpress.XtraEditors.PanelControl();
			this.addButton = new DevExpress.XtraEditors.SimpleButton();
			this.removeButton = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.panelPreview = new DevExpress.XtraEditors.PanelControl();
			this.progressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
			this.previewPanel = new DevExpress.XtraEditors.PanelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.hideColumnsEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
			this.groupingCheckLabel = new DevExpress.XtraEditors.LabelControl();
			this.groupingCheckEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
			this.generatePreview = new DevExpress.XtraEditors.SimpleButton();
			this.previewLabel = new DevExpress.XtraEditors.LabelControl();
			this.panelSQL = new DevExpress.XtraEditors.PanelControl();
			this.sqlPanel = new DevExpress.XtraEditors.PanelControl();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.nameLabel = new DevExpress.XtraEditors.LabelControl();
			this.captionEdit = new DevExpress.XtraEditors.TextEdit();
			this.sqlLabel = new DevExpress.XtraEditors.LabelControl();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lcPreview = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcSQL = new DevExpress.XtraLayout.LayoutControlItem();
			this.lcFormatting = new DevExpress.XtraLayout.LayoutControlItem();
			this.verticalSplitter = new DevExpress.XtraLayout.SplitterItem();
			this.horizontalSplitter = new DevExpress.XtraLayout.SplitterItem();
			this.versionPage = new DevExpress.XtraTab.XtraTabPage();
			this.versionSplitter = new DevExpress.XtraEditors.SplitContainerControl();
			this.versionList = new DevExpress.XtraTreeList.TreeList();
			this.versionColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.versionSqlColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.versionMover = new TreeListMover();
			this.versionButtonPanel = new DevExpress.XtraEditors.PanelControl();
			this.addVersionButton = new DevExpress.XtraEditors.SimpleButton();
			this.removeVersionButton = new DevExpress.XtraEditors.SimpleButton();
			this.versionPanel = new DevExpress.XtraEditors.PanelControl();
			this.versionLabel = new DevExpress.XtraEditors.LabelControl();
			this.versionSqlPanel = new DevExpress.XtraEditors.PanelControl();
			this.versionLoadButton = new DevExpress.XtraEditors.SimpleButton();
			this.versionSqlLabel = new DevExpress.XtraEditors.LabelControl();
			this.panelControl = new DevExpress.XtraEditors.PanelControl();
			this.criteriaEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.barManager = new DevExpress.XtraBars.BarManager();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.addFormattingButton = new DevExpress.XtraBars.BarButtonItem();
			this.versionAndLabel = new DevExpress.XtraEditors.LabelControl();
			this.versionCustomPlaceholder = new DevExpress.XtraEditors.XtraUserControl();
			this.databaseVersionLabel = new DevExpress.XtraEditors.LabelControl();
			this.operatorEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.maximumVersionEdit = new DevExpress.XtraEditors.TextEdit();
			this.minimumVersionEdit = new DevExpress.XtraEditors.TextEdit();
			this.versionType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.customCheck = new DevExpress.XtraEditors.CheckEdit();
			this.maximumVersionCheck = new DevExpress.XtraEditors.CheckEdit();
			this.minimumVersionCheck = new DevExpress.XtraEditors.CheckEdit();
			this.criteriaPanel = new DevExpress.XtraEditors.PanelControl();
			this.criteriaLabel = new DevExpress.XtraEditors.LabelControl();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.okButton = new DevExpress.XtraEditors.SimpleButton();
			this.popupMenu = new DevExpress.XtraBars.PopupMenu();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.SuspendLayout();
			this.queryPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelFormatting)).BeginInit();
			this.panelFormatting.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.popupContainerControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.formatList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSeverity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.formattingPanel)).BeginInit();
			this.formattingPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.conditionPanel)).BeginInit();
			this.conditionPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelPreview)).BeginInit();
			this.panelPreview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.previewPanel)).BeginInit();
			this.previewPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.hideColumnsEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupingCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelSQL)).BeginInit();
			this.panelSQL.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sqlPanel)).BeginInit();
			this.sqlPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.captionEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcPreview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcSQL)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcFormatting)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.verticalSplitter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.horizontalSplitter)).BeginInit();
			this.versionPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.versionSplitter)).BeginInit();
			this.versionSplitter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.versionList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.versionButtonPanel)).BeginInit();
			this.versionButtonPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.versionPanel)).BeginInit();
			this.versionPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.versionSqlPanel)).BeginInit();
			this.versionSqlPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl)).BeginInit();
			this.panelControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.criteriaEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.operatorEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.maximumVersionEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minimumVersionEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.versionType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.customCheck.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.maximumVersionCheck.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minimumVersionCheck.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.criteriaPanel)).BeginInit();
			this.criteriaPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabControl.HeaderButtons = DevExpress.XtraTab.TabButtons.None;
			this.tabControl.HeaderButtonsShowMode = DevExpress.XtraTab.TabButtonShowMode.WhenNeeded;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedTabPage = this.queryPage;
			this.tabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
			this.tabControl.Size = new System.Drawing.Size(1024, 608);
			this.tabControl.TabIndex = 0;
			this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.queryPage, this.versionPage });
			// 
			// queryPage
			// 
			this.queryPage.Controls.Add(this.layoutControl1);
			this.queryPage.Name = "queryPage";
			this.queryPage.Size = new System.Drawing.Size(1018, 602);
			this.queryPage.Text = "Query";
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.panelFormatting);
			this.layoutControl1.Controls.Add(this.labelControl2);
			this.layoutControl1.Controls.Add(this.panelPreview);
			this.layoutControl1.Controls.Add(this.panelSQL);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem4 });
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1643, 216, 250, 350);
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(1018, 602);
			this.layoutControl1.TabIndex = 2;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// panelFormatting
			// 
			this.panelFormatting.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelFormatting.Controls.Add(this.popupContainerControl);
			this.panelFormatting.Controls.Add(this.formatList);
			this.panelFormatting.Controls.Add(this.listMover);
			this.panelFormatting.Controls.Add(this.formattingPanel);
			this.panelFormatting.Controls.Add(this.conditionPanel);
			this.panelFormatting.Location = new System.Drawing.Point(468, 12);
			this.panelFormatting.Name = "panelFormatting";
			this.panelFormatting.Size = new System.Drawing.Size(538, 290);
			this.panelFormatting.TabIndex = 3;
			// 
			// popupContainerControl
			// 
			this.popupContainerControl.AutoSize = true;
			this.popupContainerControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.popupContainerControl.Location = new System.Drawing.Point(73, 110);
			this.popupContainerControl.Name = "popupContainerControl";
			this.popupContainerControl.Size = new System.Drawing.Size(0, 0);
			this.popupContainerControl.TabIndex = 3;
			// 
			// formatList
			// 
			this.formatList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.conditionColumn, this.columnsColumn, this.foregroundColor, this.backgroundColor, this.severityColumn, this.messageColumn });
			this.formatList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.formatList.Location = new System.Drawing.Point(0, 39);
			this.formatList.Name = "formatList";
			this.formatList.OptionsMenu.EnableColumnMenu = false;
			this.formatList.OptionsMenu.EnableFooterMenu = false;
			this.formatList.OptionsMenu.ShowAutoFilterRowItem = false;
			this.formatList.OptionsPrint.UsePrintStyles = true;
			this.formatList.OptionsView.ShowButtons = false;
			this.formatList.OptionsView.ShowIndicator = false;
			this.formatList.OptionsView.ShowRoot = false;
			this.formatList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemColorEdit, this.repositoryItemSeverity, this.repositoryItemText, this.repositoryItemColumns, this.repositoryItemPopupContainerEdit1 });
			this.formatList.Size = new System.Drawing.Size(509, 220);
			this.formatList.TabIndex = 1;
			this.formatList.ToolTipController = this.toolTipController;
			this.formatList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.formatList_CellValueChanged);
			// 
			// conditionColumn
			// 
			this.conditionColumn.Caption = "Column Cell Formatting Rule";
			this.conditionColumn.ColumnEdit = this.repositoryItemPopupContainerEdit1;
			this.conditionColumn.FieldName = "condition";
			this.conditionColumn.Name = "conditionColumn";
			this.conditionColumn.OptionsColumn.AllowMove = false;
			this.conditionColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.conditionColumn.OptionsColumn.AllowSort = false;
			this.conditionColumn.Visible = true;
			this.conditionColumn.VisibleIndex = 0;
			this.conditionColumn.Width = 132;
			// 
			// repositoryItemPopupContainerEdit1
			// 
			this.repositoryItemPopupContainerEdit1.AutoHeight = false;
			this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
			this.repositoryItemPopupContainerEdit1.PopupControl = this.popupContainerControl;
			this.repositoryItemPopupContainerEdit1.PopupSizeable = false;
			this.repositoryItemPopupContainerEdit1.ShowPopupCloseButton = false;
			this.repositoryItemPopupContainerEdit1.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.repositoryItemPopupContainerEdit1_QueryPopUp);
			this.repositoryItemPopupContainerEdit1.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.repositoryItemPopupContainerEdit1_Closed);
			// 
			// columnsColumn
			// 
			this.columnsColumn.Caption = "Format Columns";
			this.columnsColumn.ColumnEdit = this.repositoryItemColumns;
			this.columnsColumn.FieldName = "columns";
			this.columnsColumn.Name = "columnsColumn";
			this.columnsColumn.OptionsColumn.AllowMove = false;
			this.columnsColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.columnsColumn.Visible = true;
			this.columnsColumn.VisibleIndex = 1;
			this.columnsColumn.Width = 72;
			// 
			// repositoryItemColumns
			// 
			this.repositoryItemColumns.AutoHeight = false;
			this.repositoryItemColumns.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			this.repositoryItemColumns.Name = "repositoryItemColumns";
			this.repositoryItemColumns.SeparatorChar = ';';
			this.repositoryItemColumns.QueryCloseUp += new System.ComponentModel.CancelEventHandler(this.formattingCloseUp);
			this.repositoryItemColumns.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.repositoryItemColumns_QueryPopUp);
			this.repositoryItemColumns.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.repositoryItemColumns_CustomDisplayText);
			// 
			// foregroundColor
			// 
			this.foregroundColor.Caption = "Text Color";
			this.foregroundColor.ColumnEdit = this.repositoryItemColorEdit;
			this.foregroundColor.FieldName = "foreground";
			this.foregroundColor.Name = "foregroundColor";
			this.foregroundColor.OptionsColumn.AllowMove = false;
			this.foregroundColor.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.foregroundColor.OptionsColumn.FixedWidth = true;
			this.foregroundColor.Visible = true;
			this.foregroundColor.VisibleIndex = 2;
			this.foregroundColor.Width = 72;
			// 
			// repositoryItemColorEdit
			// 
			this.repositoryItemColorEdit.AutoHeight = false;
			this.repositoryItemColorEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			this.repositoryItemColorEdit.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.repositoryItemColorEdit.Name = "repositoryItemColorEdit";
			this.repositoryItemColorEdit.ShowSystemColors = false;
			this.repositoryItemColorEdit.ShowWebColors = false;
			this.repositoryItemColorEdit.QueryCloseUp += new System.ComponentModel.CancelEventHandler(this.formattingCloseUp);
			// 
			// backgroundColor
			// 
			this.backgroundColor.Caption = "Background";
			this.backgroundColor.ColumnEdit = this.repositoryItemColorEdit;
			this.backgroundColor.FieldName = "background";
			this.backgroundColor.Name = "backgroundColor";
			this.backgroundColor.OptionsColumn.AllowMove = false;
			this.backgroundColor.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.backgroundColor.OptionsColumn.FixedWidth = true;
			this.backgroundColor.Visible = true;
			this.backgroundColor.VisibleIndex = 3;
			this.backgroundColor.Width = 70;
			// 
			// severityColumn
			// 
			this.severityColumn.Caption = "Severity";
			this.severityColumn.ColumnEdit = this.repositoryItemSeverity;
			this.severityColumn.FieldName = "severity";
			this.severityColumn.Name = "severityColumn";
			this.severityColumn.OptionsColumn.AllowMove = false;
			this.severityColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.severityColumn.Visible = true;
			this.severityColumn.VisibleIndex = 4;
			this.severityColumn.Width = 23;
			// 
			// repositoryItemSeverity
			// 
			this.repositoryItemSeverity.AutoHeight = false;
			this.repositoryItemSeverity.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			this.repositoryItemSeverity.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("None", 0, 0),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Info", 1, 1),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Normal", 2, 2),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Warning", 3, 3),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Error", 4, 4),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Fatal", 5, 5) });
			this.repositoryItemSeverity.Name = "repositoryItemSeverity";
			this.repositoryItemSeverity.SmallImages = this.imageList;
			this.repositoryItemSeverity.QueryCloseUp += new System.ComponentModel.CancelEventHandler(this.formattingCloseUp);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// messageColumn
			// 
			this.messageColumn.Caption = "Message";
			this.messageColumn.ColumnEdit = this.repositoryItemText;
			this.messageColumn.FieldName = "message";
			this.messageColumn.Name = "messageColumn";
			this.messageColumn.OptionsColumn.AllowMove = false;
			this.messageColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.messageColumn.Visible = true;
			this.messageColumn.VisibleIndex = 5;
			this.messageColumn.Width = 77;
			// 
			// repositoryItemText
			// 
			this.repositoryItemText.AutoHeight = false;
			this.repositoryItemText.Name = "repositoryItemText";
			// 
			// toolTipController
			// 
			this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
			// 
			// listMover
			// 
			this.listMover.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.listMover.Appearance.Options.UseBackColor = true;
			this.listMover.Dock = System.Windows.Forms.DockStyle.Right;
			this.listMover.List = this.formatList;
			this.listMover.Location = new System.Drawing.Point(509, 39);
			this.listMover.Name = "listMover";
			this.listMover.Size = new System.Drawing.Size(29, 220);
			this.listMover.TabIndex = 2;
			// 
			// formattingPanel
			// 
			this.formattingPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.formattingPanel.Controls.Add(this.labelControl1);
			this.formattingPanel.Controls.Add(this.formattingLabel);
			this.formattingPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.formattingPanel.Location = new System.Drawing.Point(0, 0);
			this.formattingPanel.Name = "formattingPanel";
			this.formattingPanel.Size = new System.Drawing.Size(538, 39);
			this.formattingPanel.TabIndex = 0;
			// 
			// labelControl1
			// 
			this.labelControl1.Appearance.ForeColor = System.Drawing.Color.Gray;
			this.labelControl1.Location = new System.Drawing.Point(160, 14);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(185, 13);
			this.labelControl1.TabIndex = 3;
			this.labelControl1.Text = "(Add rules if you want to format cells.)";
			// 
			// formattingLabel
			// 
			this.formattingLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.formattingLabel.Location = new System.Drawing.Point(6, 6);
			this.formattingLabel.Name = "formattingLabel";
			this.formattingLabel.Size = new System.Drawing.Size(148, 23);
			this.formattingLabel.TabIndex = 0;
			this.formattingLabel.Text = "Cell Formatting";
			// 
			// conditionPanel
			// 
			this.conditionPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.conditionPanel.Controls.Add(this.addButton);
			this.conditionPanel.Controls.Add(this.removeButton);
			this.conditionPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.conditionPanel.Location = new System.Drawing.Point(0, 259);
			this.conditionPanel.Name = "conditionPanel";
			this.conditionPanel.Size = new System.Drawing.Size(538, 31);
			this.conditionPanel.TabIndex = 3;
			// 
			// addButton
			// 
			this.addButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.addButton.Location = new System.Drawing.Point(2, 4);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(75, 23);
			this.addButton.TabIndex = 0;
			this.addButton.Text = "Add";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// removeButton
			// 
			this.removeButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.removeButton.Location = new System.Drawing.Point(83, 4);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new System.Drawing.Size(75, 23);
			this.removeButton.TabIndex = 1;
			this.removeButton.Text = "Remove";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// labelControl2
			// 
			this.labelControl2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl2.Location = new System.Drawing.Point(12, 518);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(1014, 26);
			this.labelControl2.StyleController = this.layoutControl1;
			this.labelControl2.TabIndex = 1;
			this.labelControl2.Text = resources.GetString("labelControl2.Text");
			// 
			// panelPreview
			// 
			this.panelPreview.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelPreview.Controls.Add(this.progressPanel);
			this.panelPreview.Controls.Add(this.previewPanel);
			this.panelPreview.Location = new System.Drawing.Point(12, 311);
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.Size = new System.Drawing.Size(994, 279);
			this.panelPreview.TabIndex = 3;
			// 
			// progressPanel
			// 
			this.progressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.progressPanel.Appearance.Options.UseBackColor = true;
			this.progressPanel.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.progressPanel.AppearanceCaption.Options.UseFont = true;
			this.progressPanel.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.progressPanel.AppearanceDescription.Options.UseFont = true;
			this.progressPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.progressPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.progressPanel.ImageHorzOffset = 522;
			this.progressPanel.Location = new System.Drawing.Point(0, 39);
			this.progressPanel.Name = "progressPanel";
			this.progressPanel.Size = new System.Drawing.Size(994, 240);
			this.progressPanel.TabIndex = 7;
			this.progressPanel.Text = "progressPanel1";
			this.progressPanel.Visible = false;
			this.progressPanel.Resize += new System.EventHandler(this.progressPanel_Resize);
			// 
			// previewPanel
			// 
			this.previewPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.previewPanel.Controls.Add(this.labelControl3);
			this.previewPanel.Controls.Add(this.panelControl3);
			this.previewPanel.Controls.Add(this.generatePreview);
			this.previewPanel.Controls.Add(this.previewLabel);
			this.previewPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.previewPanel.Location = new System.Drawing.Point(0, 0);
			this.previewPanel.Name = "previewPanel";
			this.previewPanel.Size = new System.Drawing.Size(994, 39);
			this.previewPanel.TabIndex = 1;
			// 
			// labelControl3
			// 
			this.labelControl3.Appearance.ForeColor = System.Drawing.Color.Gray;
			this.labelControl3.Location = new System.Drawing.Point(169, 12);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(174, 13);
			this.labelControl3.TabIndex = 5;
			this.labelControl3.Text = "(Click Refresh to preview the query)";
			// 
			// panelControl3
			// 
			this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl3.Controls.Add(this.labelControl5);
			this.panelControl3.Controls.Add(this.hideColumnsEdit);
			this.panelControl3.Controls.Add(this.groupingCheckLabel);
			this.panelControl3.Controls.Add(this.groupingCheckEdit);
			this.panelControl3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelControl3.Location = new System.Drawing.Point(632, 0);
			this.panelControl3.Name = "panelControl3";
			this.panelControl3.Size = new System.Drawing.Size(362, 39);
			this.panelControl3.TabIndex = 3;
			// 
			// labelControl5
			// 
			this.labelControl5.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelControl5.Location = new System.Drawing.Point(3, 12);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(68, 13);
			this.labelControl5.TabIndex = 4;
			this.labelControl5.Text = "Hide Columns:";
			// 
			// hideColumnsEdit
			// 
			this.hideColumnsEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.hideColumnsEdit.Enabled = false;
			this.hideColumnsEdit.Location = new System.Drawing.Point(76, 9);
			this.hideColumnsEdit.Name = "hideColumnsEdit";
			this.hideColumnsEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			this.hideColumnsEdit.Properties.SelectAllItemVisible = false;
			this.hideColumnsEdit.Size = new System.Drawing.Size(100, 20);
			this.hideColumnsEdit.TabIndex = 3;
			this.hideColumnsEdit.EditValueChanged += new System.EventHandler(this.hideColumnsEdit_EditValueChanged);
			// 
			// groupingCheckLabel
			// 
			this.groupingCheckLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.groupingCheckLabel.Location = new System.Drawing.Point(180, 12);
			this.groupingCheckLabel.Name = "groupingCheckLabel";
			this.groupingCheckLabel.Size = new System.Drawing.Size(66, 13);
			this.groupingCheckLabel.TabIndex = 2;
			this.groupingCheckLabel.Text = "Group by Col:";
			// 
			// groupingCheckEdit
			// 
			this.groupingCheckEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.groupingCheckEdit.Enabled = false;
			this.groupingCheckEdit.Location = new System.Drawing.Point(252, 9);
			this.groupingCheckEdit.Name = "groupingCheckEdit";
			this.groupingCheckEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			this.groupingCheckEdit.Properties.SelectAllItemVisible = false;
			this.groupingCheckEdit.Size = new System.Drawing.Size(100, 20);
			this.groupingCheckEdit.TabIndex = 1;
			this.groupingCheckEdit.EditValueChanged += new System.EventHandler(this.groupingCheckEdit_EditValueChanged);
			// 
			// generatePreview
			// 
			this.generatePreview.Location = new System.Drawing.Point(88, 6);
			this.generatePreview.Name = "generatePreview";
			this.generatePreview.Size = new System.Drawing.Size(75, 23);
			this.generatePreview.TabIndex = 2;
			this.generatePreview.Text = "Refresh";
			this.generatePreview.Click += new System.EventHandler(this.generatePreview_Click);
			// 
			// previewLabel
			// 
			this.previewLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.previewLabel.Location = new System.Drawing.Point(6, 6);
			this.previewLabel.Name = "previewLabel";
			this.previewLabel.Size = new System.Drawing.Size(76, 23);
			this.previewLabel.TabIndex = 0;
			this.previewLabel.Text = "Preview";
			// 
			// panelSQL
			// 
			this.panelSQL.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelSQL.Controls.Add(this.sqlPanel);
			this.panelSQL.Location = new System.Drawing.Point(12, 12);
			this.panelSQL.Name = "panelSQL";
			this.panelSQL.Size = new System.Drawing.Size(447, 290);
			this.panelSQL.TabIndex = 4;
			// 
			// sqlPanel
			// 
			this.sqlPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.sqlPanel.Controls.Add(this.labelControl4);
			this.sqlPanel.Controls.Add(this.panelControl2);
			this.sqlPanel.Controls.Add(this.sqlLabel);
			this.sqlPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.sqlPanel.Location = new System.Drawing.Point(0, 0);
			this.sqlPanel.Name = "sqlPanel";
			this.sqlPanel.Size = new System.Drawing.Size(447, 39);
			this.sqlPanel.TabIndex = 0;
			// 
			// labelControl4
			// 
			this.labelControl4.Appearance.ForeColor = System.Drawing.Color.Gray;
			this.labelControl4.Location = new System.Drawing.Point(50, 14);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(178, 13);
			this.labelControl4.TabIndex = 4;
			this.labelControl4.Text = "(Enter the SQL you want to execute)";
			// 
			// panelControl2
			// 
			this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl2.Controls.Add(this.nameLabel);
			this.panelControl2.Controls.Add(this.captionEdit);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelControl2.Location = new System.Drawing.Point(277, 0);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(170, 39);
			this.panelControl2.TabIndex = 4;
			// 
			// nameLabel
			// 
			this.nameLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.nameLabel.Location = new System.Drawing.Point(6, 14);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(53, 13);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "SQL Name:";
			// 
			// captionEdit
			// 
			this.captionEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.captionEdit.Location = new System.Drawing.Point(65, 11);
			this.captionEdit.Name = "captionEdit";
			this.captionEdit.Size = new System.Drawing.Size(100, 20);
			this.captionEdit.TabIndex = 2;
			// 
			// sqlLabel
			// 
			this.sqlLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.sqlLabel.Location = new System.Drawing.Point(6, 6);
			this.sqlLabel.Name = "sqlLabel";
			this.sqlLabel.Size = new System.Drawing.Size(38, 23);
			this.sqlLabel.TabIndex = 0;
			this.sqlLabel.Text = "SQL";
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.labelControl2;
			this.layoutControlItem4.CustomizationFormText = "layoutControlItem4";
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 506);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(1018, 30);
			this.layoutControlItem4.Text = "layoutControlItem4";
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextToControlDistance = 0;
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.CustomizationFormText = "Root";
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.lcPreview, this.lcSQL, this.lcFormatting, this.verticalSplitter, this.horizontalSplitter });
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Size = new System.Drawing.Size(1018, 602);
			this.layoutControlGroup1.Text = "Root";
			this.layoutControlGroup1.TextVisible = false;
			// 
			// lcPreview
			// 
			this.lcPreview.Control = this.panelPreview;
			this.lcPreview.CustomizationFormText = "lcPreview";
			this.lcPreview.Location = new System.Drawing.Point(0, 299);
			this.lcPreview.Name = "lcPreview";
			this.lcPreview.Size = new System.Drawing.Size(998, 283);
			this.lcPreview.Text = "lcPreview";
			this.lcPreview.TextSize = new System.Drawing.Size(0, 0);
			this.lcPreview.TextToControlDistance = 0;
			this.lcPreview.TextVisible = false;
			// 
			// lcSQL
			// 
			this.lcSQL.Control = this.panelSQL;
			this.lcSQL.CustomizationFormText = "lcSQL";
			this.lcSQL.Location = new System.Drawing.Point(0, 0);
			this.lcSQL.Name = "lcSQL";
			this.lcSQL.Size = new System.Drawing.Size(451, 294);
			this.lcSQL.Text = "lcSQL";
			this.lcSQL.TextSize = new System.Drawing.Size(0, 0);
			this.lcSQL.TextToControlDistance = 0;
			this.lcSQL.TextVisible = false;
			// 
			// lcFormatting
			// 
			this.lcFormatting.Control = this.panelFormatting;
			this.lcFormatting.CustomizationFormText = "lcFormatting";
			this.lcFormatting.Location = new System.Drawing.Point(456, 0);
			this.lcFormatting.Name = "lcFormatting";
			this.lcFormatting.Size = new System.Drawing.Size(542, 294);
			this.lcFormatting.Text = "lcFormatting";
			this.lcFormatting.TextSize = new System.Drawing.Size(0, 0);
			this.lcFormatting.TextToControlDistance = 0;
			this.lcFormatting.TextVisible = false;
			// 
			// verticalSplitter
			// 
			this.verticalSplitter.AllowHotTrack = true;
			this.verticalSplitter.CustomizationFormText = "verticalSplitter";
			this.verticalSplitter.Location = new System.Drawing.Point(451, 0);
			this.verticalSplitter.Name = "verticalSplitter";
			this.verticalSplitter.Size = new System.Drawing.Size(5, 294);
			// 
			// horizontalSplitter
			// 
			this.horizontalSplitter.AllowHotTrack = true;
			this.horizontalSplitter.CustomizationFormText = "horizontalSplitter";
			this.horizontalSplitter.Location = new System.Drawing.Point(0, 294);
			this.horizontalSplitter.Name = "horizontalSplitter";
			this.horizontalSplitter.Size = new System.Drawing.Size(998, 5);
			// 
			// versionPage
			// 
			this.versionPage.Controls.Add(this.versionSplitter);
			this.versionPage.Name = "versionPage";
			this.versionPage.PageVisible = false;
			this.versionPage.Size = new System.Drawing.Size(1018, 602);
			this.versionPage.Text = "Versions";
			// 
			// versionSplitter
			// 
			this.versionSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.versionSplitter.Horizontal = false;
			this.versionSplitter.Location = new System.Drawing.Point(0, 0);
			this.versionSplitter.Name = "versionSplitter";
			this.versionSplitter.Panel1.Controls.Add(this.versionList);
			this.versionSplitter.Panel1.Controls.Add(this.versionMover);
			this.versionSplitter.Panel1.Controls.Add(this.versionButtonPanel);
			this.versionSplitter.Panel1.Controls.Add(this.versionPanel);
			this.versionSplitter.Panel1.Text = "Panel1";
			this.versionSplitter.Panel2.Controls.Add(this.versionSqlPanel);
			this.versionSplitter.Panel2.Controls.Add(this.panelControl);
			this.versionSplitter.Panel2.Controls.Add(this.criteriaPanel);
			this.versionSplitter.Panel2.Text = "Panel2";
			this.versionSplitter.Size = new System.Drawing.Size(1018, 602);
			this.versionSplitter.SplitterPosition = 218;
			this.versionSplitter.TabIndex = 7;
			this.versionSplitter.Text = "splitContainerControl1";
			// 
			// versionList
			// 
			this.versionList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.versionColumn, this.versionSqlColumn });
			this.versionList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.versionList.Location = new System.Drawing.Point(0, 39);
			this.versionList.Name = "versionList";
			this.versionList.OptionsBehavior.Editable = false;
			this.versionList.OptionsPrint.UsePrintStyles = true;
			this.versionList.OptionsView.ShowIndicator = false;
			this.versionList.OptionsView.ShowRoot = false;
			this.versionList.Size = new System.Drawing.Size(989, 144);
			this.versionList.TabIndex = 1;
			this.versionList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.versionList_FocusedNodeChanged);
			// 
			// versionColumn
			// 
			this.versionColumn.Caption = "Version";
			this.versionColumn.FieldName = "version";
			this.versionColumn.Name = "versionColumn";
			this.versionColumn.Visible = true;
			this.versionColumn.VisibleIndex = 0;
			this.versionColumn.Width = 20;
			// 
			// versionSqlColumn
			// 
			this.versionSqlColumn.Caption = "SQL";
			this.versionSqlColumn.FieldName = "version";
			this.versionSqlColumn.Name = "versionSqlColumn";
			this.versionSqlColumn.Visible = true;
			this.versionSqlColumn.VisibleIndex = 1;
			this.versionSqlColumn.Width = 400;
			// 
			// versionMover
			// 
			this.versionMover.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.versionMover.Appearance.Options.UseBackColor = true;
			this.versionMover.Dock = System.Windows.Forms.DockStyle.Right;
			this.versionMover.List = this.versionList;
			this.versionMover.Location = new System.Drawing.Point(989, 39);
			this.versionMover.Name = "versionMover";
			this.versionMover.Size = new System.Drawing.Size(29, 144);
			this.versionMover.TabIndex = 3;
			// 
			// versionButtonPanel
			// 
			this.versionButtonPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.versionButtonPanel.Controls.Add(this.addVersionButton);
			this.versionButtonPanel.Controls.Add(this.removeVersionButton);
			this.versionButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.versionButtonPanel.Location = new System.Drawing.Point(0, 183);
			this.versionButtonPanel.Name = "versionButtonPanel";
			this.versionButtonPanel.Size = new System.Drawing.Size(1018, 35);
			this.versionButtonPanel.TabIndex = 2;
			// 
			// addVersionButton
			// 
			this.addVersionButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.addVersionButton.Location = new System.Drawing.Point(833, 6);
			this.addVersionButton.Name = "addVersionButton";
			this.addVersionButton.Size = new System.Drawing.Size(75, 23);
			this.addVersionButton.TabIndex = 0;
			this.addVersionButton.Text = "Add";
			this.addVersionButton.Click += new System.EventHandler(this.addVersionButton_Click);
			// 
			// removeVersionButton
			// 
			this.removeVersionButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.removeVersionButton.Location = new System.Drawing.Point(914, 6);
			this.removeVersionButton.Name = "removeVersionButton";
			this.removeVersionButton.Size = new System.Drawing.Size(75, 23);
			this.removeVersionButton.TabIndex = 1;
			this.removeVersionButton.Text = "Remove";
			this.removeVersionButton.Click += new System.EventHandler(this.removeVersionButton_Click);
			// 
			// versionPanel
			// 
			this.versionPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.versionPanel.Controls.Add(this.versionLabel);
			this.versionPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.versionPanel.Location = new System.Drawing.Point(0, 0);
			this.versionPanel.Name = "versionPanel";
			this.versionPanel.Size = new System.Drawing.Size(1018, 39);
			this.versionPanel.TabIndex = 0;
			// 
			// versionLabel
			// 
			this.versionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.versionLabel.Location = new System.Drawing.Point(8, 6);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(241, 23);
			this.versionLabel.TabIndex = 0;
			this.versionLabel.Text = "Different Versions of SQL";
			// 
			// versionSqlPanel
			// 
			this.versionSqlPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.versionSqlPanel.Controls.Add(this.versionLoadButton);
			this.versionSqlPanel.Controls.Add(this.versionSqlLabel);
			this.versionSqlPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.versionSqlPanel.Location = new System.Drawing.Point(0, 179);
			this.versionSqlPanel.Name = "versionSqlPanel";
			this.versionSqlPanel.Size = new System.Drawing.Size(1018, 39);
			this.versionSqlPanel.TabIndex = 1;
			// 
			// versionLoadButton
			// 
			this.versionLoadButton.Image = Torritix.Toad.SmartGrid.Properties.Resources.folder16;
			this.versionLoadButton.Location = new System.Drawing.Point(146, 6);
			this.versionLoadButton.Name = "versionLoadButton";
			this.versionLoadButton.Size = new System.Drawing.Size(24, 23);
			this.versionLoadButton.TabIndex = 4;
			this.versionLoadButton.ToolTip = "Load from file";
			this.versionLoadButton.Click += new System.EventHandler(this.versionLoadButton_Click);
			// 
			// versionSqlLabel
			// 
			this.versionSqlLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.versionSqlLabel.Location = new System.Drawing.Point(8, 6);
			this.versionSqlLabel.Name = "versionSqlLabel";
			this.versionSqlLabel.Size = new System.Drawing.Size(132, 23);
			this.versionSqlLabel.TabIndex = 0;
			this.versionSqlLabel.Text = "Alternate SQL";
			// 
			// panelControl
			// 
			this.panelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl.Controls.Add(this.criteriaEdit);
			this.panelControl.Controls.Add(this.versionAndLabel);
			this.panelControl.Controls.Add(this.versionCustomPlaceholder);
			this.panelControl.Controls.Add(this.databaseVersionLabel);
			this.panelControl.Controls.Add(this.operatorEdit);
			this.panelControl.Controls.Add(this.maximumVersionEdit);
			this.panelControl.Controls.Add(this.minimumVersionEdit);
			this.panelControl.Controls.Add(this.versionType);
			this.panelControl.Controls.Add(this.customCheck);
			this.panelControl.Controls.Add(this.maximumVersionCheck);
			this.panelControl.Controls.Add(this.minimumVersionCheck);
			this.panelControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl.Enabled = false;
			this.panelControl.Location = new System.Drawing.Point(0, 39);
			this.panelControl.Name = "panelControl";
			this.panelControl.Size = new System.Drawing.Size(1018, 140);
			this.panelControl.TabIndex = 0;
			// 
			// criteriaEdit
			// 
			this.criteriaEdit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.criteriaEdit.Location = new System.Drawing.Point(218, 117);
			this.criteriaEdit.MenuManager = this.barManager;
			this.criteriaEdit.Name = "criteriaEdit";
			this.criteriaEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, Torritix.Toad.SmartGrid.Properties.Resources.help14, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true) });
			this.criteriaEdit.Size = new System.Drawing.Size(789, 20);
			this.criteriaEdit.TabIndex = 11;
			this.criteriaEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ShowCustomTip);
			// 
			// barManager
			// 
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] { this.addFormattingButton });
			this.barManager.MaxItemId = 1;
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size = new System.Drawing.Size(1024, 0);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 642);
			this.barDockControlBottom.Size = new System.Drawing.Size(1024, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 642);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(1024, 0);
			this.barDockControlRight.Size = new System.Drawing.Size(0, 642);
			// 
			// addFormattingButton
			// 
			this.addFormattingButton.Caption = "Add Formatting";
			this.addFormattingButton.Id = 0;
			this.addFormattingButton.Name = "addFormattingButton";
			this.addFormattingButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addFormattingButton_ItemClick);
			// 
			// versionAndLabel
			// 
			this.versionAndLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.versionAndLabel.Location = new System.Drawing.Point(757, 6);
			this.versionAndLabel.Name = "versionAndLabel";
			this.versionAndLabel.Size = new System.Drawing.Size(18, 13);
			this.versionAndLabel.TabIndex = 10;
			this.versionAndLabel.Text = "and";
			// 
			// versionCustomPlaceholder
			// 
			this.versionCustomPlaceholder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.versionCustomPlaceholder.Location = new System.Drawing.Point(110, 33);
			this.versionCustomPlaceholder.Name = "versionCustomPlaceholder";
			this.versionCustomPlaceholder.Size = new System.Drawing.Size(895, 76);
			this.versionCustomPlaceholder.TabIndex = 7;
			// 
			// databaseVersionLabel
			// 
			this.databaseVersionLabel.Location = new System.Drawing.Point(6, 6);
			this.databaseVersionLabel.Name = "databaseVersionLabel";
			this.databaseVersionLabel.Size = new System.Drawing.Size(46, 13);
			this.databaseVersionLabel.TabIndex = 0;
			this.databaseVersionLabel.Text = "Database";
			// 
			// operatorEdit
			// 
			this.operatorEdit.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.operatorEdit.Enabled = false;
			this.operatorEdit.Location = new System.Drawing.Point(112, 117);
			this.operatorEdit.Name = "operatorEdit";
			this.operatorEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			this.operatorEdit.Size = new System.Drawing.Size(100, 20);
			this.operatorEdit.TabIndex = 8;
			this.operatorEdit.SelectedIndexChanged += new System.EventHandler(this.operatorEdit_SelectedIndexChanged);
			// 
			// maximumVersionEdit
			// 
			this.maximumVersionEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.maximumVersionEdit.Enabled = false;
			this.maximumVersionEdit.Location = new System.Drawing.Point(907, 3);
			this.maximumVersionEdit.Name = "maximumVersionEdit";
			this.maximumVersionEdit.Size = new System.Drawing.Size(100, 20);
			this.maximumVersionEdit.TabIndex = 5;
			this.maximumVersionEdit.EditValueChanged += new System.EventHandler(this.saveCurrentVersion);
			// 
			// minimumVersionEdit
			// 
			this.minimumVersionEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.minimumVersionEdit.Enabled = false;
			this.minimumVersionEdit.Location = new System.Drawing.Point(651, 2);
			this.minimumVersionEdit.Name = "minimumVersionEdit";
			this.minimumVersionEdit.Size = new System.Drawing.Size(100, 20);
			this.minimumVersionEdit.TabIndex = 3;
			this.minimumVersionEdit.EditValueChanged += new System.EventHandler(this.saveCurrentVersion);
			// 
			// versionType
			// 
			this.versionType.Location = new System.Drawing.Point(112, 3);
			this.versionType.Name = "versionType";
			this.versionType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			this.versionType.Size = new System.Drawing.Size(100, 20);
			this.versionType.TabIndex = 1;
			this.versionType.EditValueChanged += new System.EventHandler(this.saveCurrentVersion);
			// 
			// customCheck
			// 
			this.customCheck.Location = new System.Drawing.Point(6, 31);
			this.customCheck.Name = "customCheck";
			this.customCheck.Properties.Caption = "Custom Query";
			this.customCheck.Size = new System.Drawing.Size(102, 19);
			this.customCheck.TabIndex = 6;
			this.customCheck.CheckedChanged += new System.EventHandler(this.customCheck_CheckedChanged);
			this.customCheck.EditValueChanged += new System.EventHandler(this.saveCurrentVersion);
			// 
			// maximumVersionCheck
			// 
			this.maximumVersionCheck.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.maximumVersionCheck.Location = new System.Drawing.Point(781, 3);
			this.maximumVersionCheck.Name = "maximumVersionCheck";
			this.maximumVersionCheck.Properties.Caption = "Maximum Version";
			this.maximumVersionCheck.Size = new System.Drawing.Size(120, 19);
			this.maximumVersionCheck.TabIndex = 4;
			this.maximumVersionCheck.CheckedChanged += new System.EventHandler(this.maximumVersionCheck_CheckedChanged);
			this.maximumVersionCheck.EditValueChanged += new System.EventHandler(this.saveCurrentVersion);
			// 
			// minimumVersionCheck
			// 
			this.minimumVersionCheck.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.minimumVersionCheck.Location = new System.Drawing.Point(525, 3);
			this.minimumVersionCheck.Name = "minimumVersionCheck";
			this.minimumVersionCheck.Properties.Caption = "Minimum Version";
			this.minimumVersionCheck.Size = new System.Drawing.Size(120, 19);
			this.minimumVersionCheck.TabIndex = 2;
			this.minimumVersionCheck.CheckedChanged += new System.EventHandler(this.minimumVersionCheck_CheckedChanged);
			this.minimumVersionCheck.EditValueChanged += new System.EventHandler(this.saveCurrentVersion);
			// 
			// criteriaPanel
			// 
			this.criteriaPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.criteriaPanel.Controls.Add(this.criteriaLabel);
			this.criteriaPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.criteriaPanel.Location = new System.Drawing.Point(0, 0);
			this.criteriaPanel.Name = "criteriaPanel";
			this.criteriaPanel.Size = new System.Drawing.Size(1018, 39);
			this.criteriaPanel.TabIndex = 6;
			// 
			// criteriaLabel
			// 
			this.criteriaLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.criteriaLabel.Location = new System.Drawing.Point(8, 6);
			this.criteriaLabel.Name = "criteriaLabel";
			this.criteriaLabel.Size = new System.Drawing.Size(71, 23);
			this.criteriaLabel.TabIndex = 0;
			this.criteriaLabel.Text = "Criteria";
			// 
			// simpleButton1
			// 
			this.simpleButton1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.simpleButton1.Location = new System.Drawing.Point(746, 5);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(73, 23);
			this.simpleButton1.TabIndex = 2;
			this.simpleButton1.Text = "Test";
			this.simpleButton1.Visible = false;
			this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(944, 5);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(863, 5);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// popupMenu
			// 
			this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(this.addFormattingButton) });
			this.popupMenu.Manager = this.barManager;
			this.popupMenu.Name = "popupMenu";
			this.popupMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu_BeforePopup);
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.simpleButton1);
			this.panelControl1.Controls.Add(this.cancelButton);
			this.panelControl1.Controls.Add(this.okButton);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl1.Location = new System.Drawing.Point(0, 609);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(1024, 33);
			this.panelControl1.TabIndex = 2;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 2108);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(802, 10);
			this.emptySpaceItem1.Text = "emptySpaceItem1";
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// SmartGridQueryForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1024, 642);
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "SmartGridQueryForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Query Editor";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SmartGridQueryForm_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.queryPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelFormatting)).EndInit();
			this.panelFormatting.ResumeLayout(false);
			this.panelFormatting.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.popupContainerControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.formatList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSeverity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.formattingPanel)).EndInit();
			this.formattingPanel.ResumeLayout(false);
			this.formattingPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.conditionPanel)).EndInit();
			this.conditionPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelPreview)).EndInit();
			this.panelPreview.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.previewPanel)).EndInit();
			this.previewPanel.ResumeLayout(false);
			this.previewPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			this.panelControl3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.hideColumnsEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupingCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelSQL)).EndInit();
			this.panelSQL.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sqlPanel)).EndInit();
			this.sqlPanel.ResumeLayout(false);
			this.sqlPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			this.panelControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.captionEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcPreview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcSQL)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcFormatting)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.verticalSplitter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.horizontalSplitter)).EndInit();
			this.versionPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.versionSplitter)).EndInit();
			this.versionSplitter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.versionList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.versionButtonPanel)).EndInit();
			this.versionButtonPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.versionPanel)).EndInit();
			this.versionPanel.ResumeLayout(false);
			this.versionPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.versionSqlPanel)).EndInit();
			this.versionSqlPanel.ResumeLayout(false);
			this.versionSqlPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl)).EndInit();
			this.panelControl.ResumeLayout(false);
			this.panelControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.criteriaEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.operatorEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.maximumVersionEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minimumVersionEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.versionType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.customCheck.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.maximumVersionCheck.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minimumVersionCheck.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.criteriaPanel)).EndInit();
			this.criteriaPanel.ResumeLayout(false);
			this.criteriaPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraTab.XtraTabControl tabControl;
		private DevExpress.XtraTab.XtraTabPage queryPage;
		private DevExpress.XtraEditors.SimpleButton cancelButton;
		private DevExpress.XtraEditors.SimpleButton okButton;
		private DevExpress.XtraTreeList.TreeList formatList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn conditionColumn;
		private DevExpress.XtraTreeList.Columns.TreeListColumn foregroundColor;
		private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit repositoryItemColorEdit;
		private DevExpress.XtraTreeList.Columns.TreeListColumn backgroundColor;
		private DevExpress.XtraTreeList.Columns.TreeListColumn severityColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemSeverity;
		private DevExpress.XtraTreeList.Columns.TreeListColumn messageColumn;
		private DevExpress.XtraEditors.PanelControl conditionPanel;
		private DevExpress.XtraEditors.SimpleButton addButton;
		private DevExpress.XtraEditors.SimpleButton removeButton;
		private DevExpress.XtraEditors.PanelControl sqlPanel;
		private DevExpress.XtraEditors.LabelControl sqlLabel;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemText;
		private DevExpress.XtraEditors.PanelControl formattingPanel;
		private DevExpress.XtraEditors.LabelControl formattingLabel;
		private DevExpress.XtraTab.XtraTabPage versionPage;
		private DevExpress.XtraEditors.SplitContainerControl versionSplitter;
		private DevExpress.XtraEditors.PanelControl versionButtonPanel;
		private DevExpress.XtraEditors.SimpleButton addVersionButton;
		private DevExpress.XtraEditors.SimpleButton removeVersionButton;
		private DevExpress.XtraTreeList.TreeList versionList;
		private DevExpress.XtraEditors.PanelControl versionPanel;
		private DevExpress.XtraEditors.LabelControl versionLabel;
		private DevExpress.XtraEditors.PanelControl versionSqlPanel;
		private DevExpress.XtraEditors.LabelControl versionSqlLabel;
		private DevExpress.XtraEditors.PanelControl panelControl;
		private DevExpress.XtraEditors.LabelControl databaseVersionLabel;
		private DevExpress.XtraEditors.ComboBoxEdit operatorEdit;
		private DevExpress.XtraEditors.TextEdit maximumVersionEdit;
		private DevExpress.XtraEditors.TextEdit minimumVersionEdit;
		private DevExpress.XtraEditors.ComboBoxEdit versionType;
		private DevExpress.XtraEditors.CheckEdit customCheck;
		private DevExpress.XtraEditors.CheckEdit maximumVersionCheck;
		private DevExpress.XtraEditors.CheckEdit minimumVersionCheck;
		private DevExpress.XtraTreeList.Columns.TreeListColumn versionColumn;
		private DevExpress.XtraTreeList.Columns.TreeListColumn versionSqlColumn;
		private System.Windows.Forms.ImageList imageList;
		private DevExpress.XtraEditors.XtraUserControl versionCustomPlaceholder;
		private DevExpress.XtraEditors.LabelControl nameLabel;
		private DevExpress.XtraEditors.TextEdit captionEdit;
		private DevExpress.XtraTreeList.Columns.TreeListColumn columnsColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit repositoryItemColumns;
		private DevExpress.Utils.ToolTipController toolTipController;
		private TreeListMover listMover;
		private TreeListMover versionMover;
		private DevExpress.XtraEditors.PanelControl previewPanel;
		private DevExpress.XtraEditors.LabelControl previewLabel;
		private DevExpress.XtraEditors.LabelControl groupingCheckLabel;
		private DevExpress.XtraEditors.CheckedComboBoxEdit groupingCheckEdit;
		private DevExpress.XtraEditors.SimpleButton generatePreview;
		private DevExpress.XtraEditors.SimpleButton versionLoadButton;
		private DevExpress.XtraBars.PopupMenu popupMenu;
		private DevExpress.XtraBars.BarButtonItem addFormattingButton;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraEditors.LabelControl versionAndLabel;
		private DevExpress.XtraEditors.PanelControl criteriaPanel;
		private DevExpress.XtraEditors.LabelControl criteriaLabel;
		private DevExpress.XtraEditors.ButtonEdit criteriaEdit;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.PanelControl panelSQL;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraEditors.PanelControl panelFormatting;
		private DevExpress.XtraEditors.PanelControl panelPreview;
		private DevExpress.XtraLayout.LayoutControlItem lcPreview;
		private DevExpress.XtraLayout.LayoutControlItem lcSQL;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem lcFormatting;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraEditors.PopupContainerControl popupContainerControl;
		private DevExpress.XtraLayout.SplitterItem verticalSplitter;
		private DevExpress.XtraLayout.SplitterItem horizontalSplitter;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraWaitForm.ProgressPanel progressPanel;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.CheckedComboBoxEdit hideColumnsEdit;
	}
}
