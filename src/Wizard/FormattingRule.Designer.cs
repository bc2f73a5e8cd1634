namespace Torritix.Toad.SmartGrid.Wizard
{
    partial class FormattingRule
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DevExpress.XtraTreeList.FilterCondition filterCondition1 = new DevExpress.XtraTreeList.FilterCondition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormattingRule));
            this.columnsColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.columnsList = new DevExpress.XtraTreeList.TreeList();
            this.conditionList = new DevExpress.XtraTreeList.TreeList();
            this.conditionColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.pcSimple = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pcSqlEditor = new DevExpress.XtraEditors.PanelControl();
            this.gcHint = new DevExpress.XtraEditors.GroupControl();
            this.pbInformation = new System.Windows.Forms.PictureBox();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit2 = new DevExpress.XtraEditors.MemoEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController();
            ((System.ComponentModel.ISupportInitialize)(this.columnsList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.conditionList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcSimple)).BeginInit();
            this.pcSimple.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcSqlEditor)).BeginInit();
            this.pcSqlEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcHint)).BeginInit();
            this.gcHint.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInformation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // columnsColumn
            // 
            this.columnsColumn.Caption = "Cells in Columns";
            this.columnsColumn.FieldName = "columns";
            this.columnsColumn.MinWidth = 52;
            this.columnsColumn.Name = "columnsColumn";
            this.columnsColumn.OptionsColumn.AllowEdit = false;
            this.columnsColumn.OptionsColumn.AllowMove = false;
            this.columnsColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.columnsColumn.OptionsColumn.ReadOnly = true;
            this.columnsColumn.Visible = true;
            this.columnsColumn.VisibleIndex = 0;
            this.columnsColumn.Width = 622;
            // 
            // columnsList
            // 
            this.columnsList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.columnsList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.columnsColumn});
            filterCondition1.Column = this.columnsColumn;
            filterCondition1.Condition = DevExpress.XtraTreeList.FilterConditionEnum.NotContains;
            filterCondition1.Value1 = "mng";
            filterCondition1.Visible = true;
            this.columnsList.FilterConditions.AddRange(new DevExpress.XtraTreeList.FilterCondition[] {
            filterCondition1});
            this.columnsList.Location = new System.Drawing.Point(5, 6);
            this.columnsList.Name = "columnsList";
            this.columnsList.OptionsBehavior.Editable = false;
            this.columnsList.OptionsBehavior.ResizeNodes = false;
            this.columnsList.OptionsMenu.EnableColumnMenu = false;
            this.columnsList.OptionsMenu.EnableFooterMenu = false;
            this.columnsList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.columnsList.OptionsPrint.UsePrintStyles = true;
            this.columnsList.OptionsView.ShowHorzLines = false;
            this.columnsList.OptionsView.ShowRoot = false;
            this.columnsList.Size = new System.Drawing.Size(233, 189);
            this.columnsList.TabIndex = 2;
            this.columnsList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.columnsList_FocusedNodeChanged);
            // 
            // conditionList
            // 
            this.conditionList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.conditionList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.conditionColumn});
            this.conditionList.Location = new System.Drawing.Point(244, 6);
            this.conditionList.Name = "conditionList";
            this.conditionList.OptionsBehavior.Editable = false;
            this.conditionList.OptionsBehavior.ResizeNodes = false;
            this.conditionList.OptionsMenu.EnableColumnMenu = false;
            this.conditionList.OptionsMenu.EnableFooterMenu = false;
            this.conditionList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.conditionList.OptionsPrint.UsePrintStyles = true;
            this.conditionList.OptionsView.ShowHorzLines = false;
            this.conditionList.OptionsView.ShowRoot = false;
            this.conditionList.Size = new System.Drawing.Size(140, 189);
            this.conditionList.TabIndex = 3;
            this.conditionList.TreeLevelWidth = 12;
            this.conditionList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.conditionList_FocusedNodeChanged);
            // 
            // conditionColumn
            // 
            this.conditionColumn.Caption = "Condition";
            this.conditionColumn.FieldName = "server";
            this.conditionColumn.MinWidth = 52;
            this.conditionColumn.Name = "conditionColumn";
            this.conditionColumn.OptionsColumn.AllowEdit = false;
            this.conditionColumn.OptionsColumn.AllowMove = false;
            this.conditionColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.conditionColumn.OptionsColumn.ReadOnly = true;
            this.conditionColumn.Visible = true;
            this.conditionColumn.VisibleIndex = 0;
            // 
            // textEdit1
            // 
            this.textEdit1.Location = new System.Drawing.Point(390, 80);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(129, 20);
            this.textEdit1.TabIndex = 5;
            this.textEdit1.EditValueChanged += new System.EventHandler(this.textEdit1_EditValueChanged);
            // 
            // radioGroup1
            // 
            this.radioGroup1.Location = new System.Drawing.Point(3, 415);
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Simple Rule"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Custom Rule using your own expression")});
            this.radioGroup1.Size = new System.Drawing.Size(534, 35);
            this.radioGroup1.TabIndex = 4;
            this.radioGroup1.SelectedIndexChanged += new System.EventHandler(this.radioGroup1_SelectedIndexChanged);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.textEdit1;
            this.layoutControlItem5.CustomizationFormText = "layoutControlItem4";
            this.layoutControlItem5.Location = new System.Drawing.Point(352, 54);
            this.layoutControlItem5.Name = "layoutControlItem4";
            this.layoutControlItem5.Size = new System.Drawing.Size(141, 40);
            this.layoutControlItem5.Text = "layoutControlItem4";
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(93, 13);
            this.layoutControlItem5.TextToControlDistance = 5;
            // 
            // pcSimple
            // 
            this.pcSimple.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pcSimple.Controls.Add(this.labelControl1);
            this.pcSimple.Controls.Add(this.columnsList);
            this.pcSimple.Controls.Add(this.textEdit1);
            this.pcSimple.Controls.Add(this.conditionList);
            this.pcSimple.Location = new System.Drawing.Point(3, 3);
            this.pcSimple.Name = "pcSimple";
            this.pcSimple.Size = new System.Drawing.Size(534, 200);
            this.pcSimple.TabIndex = 7;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(390, 61);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(26, 13);
            this.labelControl1.TabIndex = 6;
            this.labelControl1.Text = "Value";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.pcSimple);
            this.flowLayoutPanel1.Controls.Add(this.pcSqlEditor);
            this.flowLayoutPanel1.Controls.Add(this.radioGroup1);
            this.flowLayoutPanel1.Controls.Add(this.panelControl1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(540, 496);
            this.flowLayoutPanel1.TabIndex = 8;
            // 
            // pcSqlEditor
            // 
            this.pcSqlEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pcSqlEditor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pcSqlEditor.Controls.Add(this.gcHint);
            this.pcSqlEditor.Controls.Add(this.textEdit2);
            this.pcSqlEditor.Location = new System.Drawing.Point(3, 209);
            this.pcSqlEditor.Name = "pcSqlEditor";
            this.pcSqlEditor.Size = new System.Drawing.Size(534, 200);
            this.pcSqlEditor.TabIndex = 8;
            // 
            // gcHint
            // 
            this.gcHint.Controls.Add(this.pbInformation);
            this.gcHint.Controls.Add(this.labelControl2);
            this.gcHint.Location = new System.Drawing.Point(5, 125);
            this.gcHint.Name = "gcHint";
            this.gcHint.Size = new System.Drawing.Size(524, 70);
            this.gcHint.TabIndex = 2;
            this.gcHint.Text = "Allows you to specify a custom expression";
            // 
            // pbInformation
            // 
            this.pbInformation.ErrorImage = null;
            this.pbInformation.Image = global::Torritix.Toad.SmartGrid.Properties.Resources.Info48x48;
            this.pbInformation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbInformation.InitialImage = null;
            this.pbInformation.Location = new System.Drawing.Point(9, 24);
            this.pbInformation.Name = "pbInformation";
            this.pbInformation.Size = new System.Drawing.Size(40, 40);
            this.pbInformation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbInformation.TabIndex = 10;
            this.pbInformation.TabStop = false;
            // 
            // labelControl2
            // 
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new System.Drawing.Point(55, 26);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(459, 39);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = resources.GetString("labelControl2.Text");
            // 
            // textEdit2
            // 
            this.textEdit2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textEdit2.Location = new System.Drawing.Point(2, 2);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Size = new System.Drawing.Size(530, 196);
            this.textEdit2.TabIndex = 4;
            this.textEdit2.TextChanged += new System.EventHandler(this.textEdit2_TextChanged);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.simpleButton2);
            this.panelControl1.Controls.Add(this.simpleButton1);
            this.panelControl1.Location = new System.Drawing.Point(3, 456);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(532, 37);
            this.panelControl1.TabIndex = 9;
            // 
            // simpleButton2
            // 
            this.simpleButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButton2.Location = new System.Drawing.Point(452, 9);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(75, 23);
            this.simpleButton2.TabIndex = 1;
            this.simpleButton2.Text = "Cancel";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // simpleButton1
            // 
            this.simpleButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButton1.Location = new System.Drawing.Point(371, 9);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 23);
            this.simpleButton1.TabIndex = 0;
            this.simpleButton1.Text = "OK";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // toolTipController1
            // 
            this.toolTipController1.ToolTipLocation = DevExpress.Utils.ToolTipLocation.Fixed;
            // 
            // FormattingRule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FormattingRule";
            this.Size = new System.Drawing.Size(540, 496);
            ((System.ComponentModel.ISupportInitialize)(this.columnsList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.conditionList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcSimple)).EndInit();
            this.pcSimple.ResumeLayout(false);
            this.pcSimple.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcSqlEditor)).EndInit();
            this.pcSqlEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcHint)).EndInit();
            this.gcHint.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbInformation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraTreeList.TreeList columnsList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnsColumn;
        private DevExpress.XtraTreeList.TreeList conditionList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn conditionColumn;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.RadioGroup radioGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.PanelControl pcSimple;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private DevExpress.XtraEditors.PanelControl pcSqlEditor;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.GroupControl gcHint;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private System.Windows.Forms.PictureBox pbInformation;
        private DevExpress.XtraEditors.MemoEdit textEdit2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
    }
}
