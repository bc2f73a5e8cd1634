using System;
using System.Drawing;
using Torritix.Toad.SmartGrid.Model;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.ViewInfo;

namespace Torritix.Toad.SmartGrid.Wizard
{
    partial class SmartGridWizardForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows form designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmartGridWizardForm));
            DevExpress.XtraTreeList.FilterCondition filterCondition1 = new DevExpress.XtraTreeList.FilterCondition();
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.welcomePage = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.checkSelectSampleQuery = new DevExpress.XtraEditors.CheckEdit();
            this.checkCreateCustom = new DevExpress.XtraEditors.CheckEdit();
            this.beOpenFromFile = new DevExpress.XtraEditors.ButtonEdit();
            this.checkOpenExisting = new DevExpress.XtraEditors.CheckEdit();
            this.templateSelection = new DevExpress.XtraTreeList.TreeList();
            this.templateColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.serverPage = new DevExpress.XtraWizard.WizardPage();
            this.serverSplitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.progressPanelServers = new DevExpress.XtraWaitForm.ProgressPanel();
            this.serversTopLabel = new DevExpress.XtraEditors.LabelControl();
            this.serverFilterEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.serverList = new DevExpress.XtraTreeList.TreeList();
            this.serverColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.serverSchemaColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.categoryColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.progressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.schemaList = new DevExpress.XtraTreeList.TreeList();
            this.schemaColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.schemasTopLabel = new DevExpress.XtraEditors.LabelControl();
            this.rgPickSchemas = new DevExpress.XtraEditors.RadioGroup();
            this.schemaFilterEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.queryPage = new DevExpress.XtraWizard.WizardPage();
            this.queryFromFileButton = new DevExpress.XtraEditors.SimpleButton();
            this.queryTopLabel = new DevExpress.XtraEditors.LabelControl();
            this.listMover = new Torritix.Toad.SmartGrid.Wizard.TreeListMover();
            this.queryList = new DevExpress.XtraTreeList.TreeList();
            this.queryName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.querySQLColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.queryDeleteButton = new DevExpress.XtraEditors.SimpleButton();
            this.queryEditButton = new DevExpress.XtraEditors.SimpleButton();
            this.queryAddButton = new DevExpress.XtraEditors.SimpleButton();
            this.imageListDatabases = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.welcomePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkSelectSampleQuery.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCreateCustom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beOpenFromFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOpenExisting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateSelection)).BeginInit();
            this.serverPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverSplitContainer)).BeginInit();
            this.serverSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverFilterEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.schemaList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgPickSchemas.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.schemaFilterEdit.Properties)).BeginInit();
            this.queryPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.queryList)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Controls.Add(this.welcomePage);
            this.wizardControl.Controls.Add(this.serverPage);
            this.wizardControl.Controls.Add(this.queryPage);
            this.wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl.HelpVisible = true;
            this.wizardControl.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomePage,
            this.serverPage,
            this.queryPage});
            this.wizardControl.Size = new System.Drawing.Size(743, 598);
            this.wizardControl.Text = "Multiple Database Query Wizard";
            this.wizardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            this.wizardControl.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.wizardControl_SelectedPageChanged);
            this.wizardControl.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl_SelectedPageChanging);
            this.wizardControl.HelpClick += new DevExpress.XtraWizard.WizardButtonClickEventHandler(this.wizardControl_HelpClick);
            // 
            // welcomePage
            // 
            this.welcomePage.Controls.Add(this.checkSelectSampleQuery);
            this.welcomePage.Controls.Add(this.checkCreateCustom);
            this.welcomePage.Controls.Add(this.beOpenFromFile);
            this.welcomePage.Controls.Add(this.checkOpenExisting);
            this.welcomePage.Controls.Add(this.templateSelection);
            this.welcomePage.Controls.Add(this.labelControl1);
            this.welcomePage.IntroductionText = "";
            this.welcomePage.Name = "welcomePage";
            this.welcomePage.Size = new System.Drawing.Size(683, 436);
            this.welcomePage.Text = "Welcome";
            // 
            // checkSelectSampleQuery
            // 
            this.checkSelectSampleQuery.Location = new System.Drawing.Point(3, 109);
            this.checkSelectSampleQuery.Name = "checkSelectSampleQuery";
            this.checkSelectSampleQuery.Properties.Caption = "Select a Sample Query to run on your Databases";
            this.checkSelectSampleQuery.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkSelectSampleQuery.Properties.RadioGroupIndex = 1;
            this.checkSelectSampleQuery.Size = new System.Drawing.Size(677, 19);
            this.checkSelectSampleQuery.TabIndex = 9;
            this.checkSelectSampleQuery.TabStop = false;
            this.checkSelectSampleQuery.CheckedChanged += new System.EventHandler(this.checkOpenExisting_CheckedChanged);
            // 
            // checkCreateCustom
            // 
            this.checkCreateCustom.Location = new System.Drawing.Point(3, 84);
            this.checkCreateCustom.Name = "checkCreateCustom";
            this.checkCreateCustom.Properties.Caption = "Create your own Custom Query";
            this.checkCreateCustom.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkCreateCustom.Properties.RadioGroupIndex = 1;
            this.checkCreateCustom.Size = new System.Drawing.Size(677, 19);
            this.checkCreateCustom.TabIndex = 8;
            this.checkCreateCustom.TabStop = false;
            this.checkCreateCustom.CheckedChanged += new System.EventHandler(this.checkOpenExisting_CheckedChanged);
            // 
            // beOpenFromFile
            // 
            this.beOpenFromFile.Enabled = false;
            this.beOpenFromFile.Location = new System.Drawing.Point(28, 410);
            this.beOpenFromFile.Name = "beOpenFromFile";
            this.beOpenFromFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beOpenFromFile.Size = new System.Drawing.Size(354, 20);
            this.beOpenFromFile.TabIndex = 7;
            this.beOpenFromFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beOpenFromFile_ButtonClick);
            this.beOpenFromFile.EditValueChanged += new System.EventHandler(this.beOpenFromFile_EditValueChanged);
            // 
            // checkOpenExisting
            // 
            this.checkOpenExisting.Location = new System.Drawing.Point(3, 384);
            this.checkOpenExisting.Name = "checkOpenExisting";
            this.checkOpenExisting.Properties.Caption = "Open a Previously Saved Query";
            this.checkOpenExisting.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkOpenExisting.Properties.RadioGroupIndex = 1;
            this.checkOpenExisting.Size = new System.Drawing.Size(677, 19);
            this.checkOpenExisting.TabIndex = 6;
            this.checkOpenExisting.TabStop = false;
            this.checkOpenExisting.CheckedChanged += new System.EventHandler(this.checkOpenExisting_CheckedChanged);
            // 
            // templateSelection
            // 
            this.templateSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.templateSelection.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.templateColumn});
            this.templateSelection.Location = new System.Drawing.Point(28, 145);
            this.templateSelection.Name = "templateSelection";
            this.templateSelection.OptionsBehavior.Editable = false;
            this.templateSelection.OptionsBehavior.ResizeNodes = false;
            this.templateSelection.OptionsPrint.UsePrintStyles = true;
            this.templateSelection.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.templateSelection.OptionsView.ShowHorzLines = false;
            this.templateSelection.OptionsView.ShowIndicator = false;
            this.templateSelection.OptionsView.ShowVertLines = false;
            this.templateSelection.SelectImageList = this.imageList;
            this.templateSelection.Size = new System.Drawing.Size(652, 233);
            this.templateSelection.TabIndex = 5;
            this.templateSelection.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.templateSelection_FocusedNodeChanged);
            // 
            // templateColumn
            // 
            this.templateColumn.Caption = "Sample Queries";
            this.templateColumn.FieldName = "template";
            this.templateColumn.MinWidth = 33;
            this.templateColumn.Name = "templateColumn";
            this.templateColumn.OptionsColumn.AllowMove = false;
            this.templateColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.templateColumn.Visible = true;
            this.templateColumn.VisibleIndex = 0;
            this.templateColumn.Width = 92;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(4, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(676, 65);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = resources.GetString("labelControl1.Text");
            // 
            // serverPage
            // 
            this.serverPage.Controls.Add(this.serverSplitContainer);
            this.serverPage.DescriptionText = "Select the server connections to query";
            this.serverPage.Name = "serverPage";
            this.serverPage.Size = new System.Drawing.Size(683, 436);
            this.serverPage.Text = "Select Database";
            // 
            // serverSplitContainer
            // 
            this.serverSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverSplitContainer.Horizontal = false;
            this.serverSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.serverSplitContainer.Name = "serverSplitContainer";
            // 
            // serverSplitContainer.Panel1
            // 
            this.serverSplitContainer.Panel1.Controls.Add(this.progressPanelServers);
            this.serverSplitContainer.Panel1.Controls.Add(this.serversTopLabel);
            this.serverSplitContainer.Panel1.Controls.Add(this.serverFilterEdit);
            this.serverSplitContainer.Panel1.Controls.Add(this.serverList);
            this.serverSplitContainer.Panel1.Text = "Panel1";
            // 
            // serverSplitContainer.Panel2
            // 
            this.serverSplitContainer.Panel2.Controls.Add(this.progressPanel);
            this.serverSplitContainer.Panel2.Controls.Add(this.schemaList);
            this.serverSplitContainer.Panel2.Controls.Add(this.schemasTopLabel);
            this.serverSplitContainer.Panel2.Controls.Add(this.rgPickSchemas);
            this.serverSplitContainer.Panel2.Controls.Add(this.schemaFilterEdit);
            this.serverSplitContainer.Panel2.Text = "Panel2";
            this.serverSplitContainer.Size = new System.Drawing.Size(683, 436);
            this.serverSplitContainer.SplitterPosition = 193;
            this.serverSplitContainer.TabIndex = 0;
            this.serverSplitContainer.Text = "serverSplitter";
            // 
            // progressPanelServers
            // 
            this.progressPanelServers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressPanelServers.Appearance.BackColor = Color.Transparent;
            this.progressPanelServers.Appearance.Options.UseBackColor = true;
            this.progressPanelServers.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.progressPanelServers.AppearanceCaption.Options.UseFont = true;
            this.progressPanelServers.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.progressPanelServers.AppearanceDescription.Options.UseFont = true;
            this.progressPanelServers.ImageHorzOffset = 280;
            this.progressPanelServers.Location = new System.Drawing.Point(0, 18);
            this.progressPanelServers.Name = "progressPanelServers";
            this.progressPanelServers.Size = new System.Drawing.Size(680, 173);
            this.progressPanelServers.TabIndex = 3;
            this.progressPanelServers.Text = "progressPanel1";
            this.progressPanelServers.TextHorzOffset = 6;
            this.progressPanelServers.Visible = false;
            this.progressPanelServers.Resize += new System.EventHandler(this.progressPanel_Resize);
            // 
            // serversTopLabel
            // 
            this.serversTopLabel.Location = new System.Drawing.Point(0, 3);
            this.serversTopLabel.Name = "serversTopLabel";
            this.serversTopLabel.Size = new System.Drawing.Size(399, 13);
            this.serversTopLabel.TabIndex = 2;
            this.serversTopLabel.Text = "This wizard page allows you to select the servers and schemas you want to query. ";
            // 
            // serverFilterEdit
            // 
            this.serverFilterEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.serverFilterEdit.Location = new System.Drawing.Point(0, 22);
            this.serverFilterEdit.Name = "serverFilterEdit";
            this.serverFilterEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.serverFilterEdit.Properties.NullValuePrompt = "Server Filter";
            this.serverFilterEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.serverFilterEdit.Size = new System.Drawing.Size(664, 20);
            this.serverFilterEdit.TabIndex = 0;
            this.serverFilterEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.serverFilterEdit_ButtonClick);
            this.serverFilterEdit.EditValueChanged += new System.EventHandler(this.serverFilterEdit_EditValueChanged);
            // 
            // serverList
            // 
            this.serverList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.serverList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.serverColumn,
            this.serverSchemaColumn,
            this.categoryColumn});
            this.serverList.Location = new System.Drawing.Point(0, 48);
            this.serverList.Name = "serverList";
            this.serverList.OptionsBehavior.Editable = false;
            this.serverList.OptionsBehavior.ResizeNodes = false;
            this.serverList.OptionsMenu.EnableColumnMenu = false;
            this.serverList.OptionsMenu.EnableFooterMenu = false;
            this.serverList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.serverList.OptionsPrint.UsePrintStyles = true;
            this.serverList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.serverList.OptionsView.ShowCheckBoxes = true;
            this.serverList.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this.serverList.OptionsView.ShowIndicator = false;
            this.serverList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1});
            this.serverList.Size = new System.Drawing.Size(664, 139);
            this.serverList.TabIndex = 1;
            this.serverList.TreeLevelWidth = 12;
            this.serverList.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.serverList_AfterCheckNode);
            this.serverList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.serverList_FocusedNodeChanged);
            this.serverList.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.serverList_CustomDrawNodeCheckBox);
            // 
            // serverColumn
            // 
            this.serverColumn.Caption = "Server Name";
            this.serverColumn.FieldName = "server";
            this.serverColumn.MinWidth = 52;
            this.serverColumn.Name = "serverColumn";
            this.serverColumn.OptionsColumn.AllowEdit = false;
            this.serverColumn.OptionsColumn.AllowMove = false;
            this.serverColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.serverColumn.OptionsColumn.ReadOnly = true;
            this.serverColumn.Visible = true;
            this.serverColumn.VisibleIndex = 0;
            this.serverColumn.Width = 249;
            // 
            // serverSchemaColumn
            // 
            this.serverSchemaColumn.Caption = "Selected Databases or Schemas";
            this.serverSchemaColumn.FieldName = "schema";
            this.serverSchemaColumn.Name = "serverSchemaColumn";
            this.serverSchemaColumn.OptionsColumn.AllowEdit = false;
            this.serverSchemaColumn.OptionsColumn.AllowMove = false;
            this.serverSchemaColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.serverSchemaColumn.OptionsColumn.ReadOnly = true;
            this.serverSchemaColumn.Visible = true;
            this.serverSchemaColumn.VisibleIndex = 2;
            this.serverSchemaColumn.Width = 381;
            // 
            // categoryColumn
            // 
            this.categoryColumn.AppearanceCell.Options.UseImage = true;
            this.categoryColumn.ColumnEdit = repositoryItemPictureEdit1;
            this.categoryColumn.Name = "categoryColumn";
            this.categoryColumn.Visible = true;
            this.categoryColumn.VisibleIndex = 1;
            this.categoryColumn.Width = 20;
            // 
            // repositoryItemPictureEdit1
            // 
			this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            this.repositoryItemPictureEdit1.NullText = " ";
            this.repositoryItemPictureEdit1.PictureAlignment = ContentAlignment.MiddleLeft;
            // 
            // progressPanel
            // 
            this.progressPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressPanel.Appearance.BackColor = Color.Transparent;
            this.progressPanel.Appearance.Options.UseBackColor = true;
            this.progressPanel.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.progressPanel.AppearanceCaption.Options.UseFont = true;
            this.progressPanel.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.progressPanel.AppearanceDescription.Options.UseFont = true;
            this.progressPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.progressPanel.ImageHorzOffset = 280;
            this.progressPanel.Location = new System.Drawing.Point(0, 78);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new System.Drawing.Size(664, 157);
            this.progressPanel.TabIndex = 6;
            this.progressPanel.Text = "progressPanel1";
            this.progressPanel.Visible = false;
            this.progressPanel.Resize += new System.EventHandler(this.progressPanel_Resize);
            // 
            // schemaList
            // 
            this.schemaList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.schemaList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.schemaColumn});
            filterCondition1.Condition = DevExpress.XtraTreeList.FilterConditionEnum.NotEquals;
            filterCondition1.Value1 = "mng";
            filterCondition1.Visible = true;
            this.schemaList.FilterConditions.AddRange(new DevExpress.XtraTreeList.FilterCondition[] {
            filterCondition1});
            this.schemaList.Location = new System.Drawing.Point(0, 104);
            this.schemaList.Name = "schemaList";
            this.schemaList.OptionsBehavior.ResizeNodes = false;
            this.schemaList.OptionsMenu.EnableColumnMenu = false;
            this.schemaList.OptionsMenu.EnableFooterMenu = false;
            this.schemaList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.schemaList.OptionsPrint.UsePrintStyles = true;
            this.schemaList.OptionsView.ShowCheckBoxes = true;
            this.schemaList.OptionsView.ShowIndicator = false;
            this.schemaList.OptionsView.ShowRoot = false;
            this.schemaList.Size = new System.Drawing.Size(664, 121);
            this.schemaList.TabIndex = 1;
            this.schemaList.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.schemaList_AfterCheckNode);
            this.schemaList.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(this.schemaList_CustomDrawColumnHeader);
            this.schemaList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.schemaList_MouseUp);
            // 
            // schemaColumn
            // 
            this.schemaColumn.Caption = "Schema or Database";
            this.schemaColumn.FieldName = "schema";
            this.schemaColumn.MinWidth = 52;
            this.schemaColumn.Name = "schemaColumn";
            this.schemaColumn.OptionsColumn.AllowEdit = false;
            this.schemaColumn.OptionsColumn.AllowMove = false;
            this.schemaColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.schemaColumn.OptionsColumn.AllowSort = false;
            this.schemaColumn.OptionsColumn.ReadOnly = true;
            this.schemaColumn.Visible = true;
            this.schemaColumn.VisibleIndex = 0;
            this.schemaColumn.Width = 510;
            // 
            // schemasTopLabel
            // 
            this.schemasTopLabel.AllowHtmlString = true;
            this.schemasTopLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.schemasTopLabel.Location = new System.Drawing.Point(0, 13);
            this.schemasTopLabel.Name = "schemasTopLabel";
            this.schemasTopLabel.Size = new System.Drawing.Size(664, 26);
            this.schemasTopLabel.TabIndex = 7;
            this.schemasTopLabel.Text = resources.GetString("schemasTopLabel.Text");
            // 
            // rgPickSchemas
            // 
            this.rgPickSchemas.Location = new System.Drawing.Point(0, 45);
            this.rgPickSchemas.Name = "rgPickSchemas";
            this.rgPickSchemas.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgPickSchemas.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Use Fully-Qualified SQL"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Non-Qualified SQL - select Schema(s)")});
            this.rgPickSchemas.Size = new System.Drawing.Size(664, 27);
            this.rgPickSchemas.TabIndex = 5;
            this.rgPickSchemas.SelectedIndexChanged += new System.EventHandler(this.rgPickSchemas_SelectedIndexChanged);
            // 
            // schemaFilterEdit
            // 
            this.schemaFilterEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.schemaFilterEdit.Location = new System.Drawing.Point(0, 78);
            this.schemaFilterEdit.Name = "schemaFilterEdit";
            this.schemaFilterEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.schemaFilterEdit.Properties.NullValuePrompt = "Filter";
            this.schemaFilterEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.schemaFilterEdit.Size = new System.Drawing.Size(664, 20);
            this.schemaFilterEdit.TabIndex = 0;
            this.schemaFilterEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.schemaFilterEdit_ButtonClick);
            this.schemaFilterEdit.EditValueChanged += new System.EventHandler(this.schemaFilterEdit_EditValueChanged);
            // 
            // queryPage
            // 
            this.queryPage.Controls.Add(this.queryFromFileButton);
            this.queryPage.Controls.Add(this.queryTopLabel);
            this.queryPage.Controls.Add(this.listMover);
            this.queryPage.Controls.Add(this.queryList);
            this.queryPage.Controls.Add(this.queryDeleteButton);
            this.queryPage.Controls.Add(this.queryEditButton);
            this.queryPage.Controls.Add(this.queryAddButton);
            this.queryPage.DescriptionText = "Add queries to to the grid";
            this.queryPage.Name = "queryPage";
            this.queryPage.Size = new System.Drawing.Size(683, 436);
            this.queryPage.Text = "Queries and Cell Formatting Rules";
            // 
            // queryFromFileButton
            // 
            this.queryFromFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.queryFromFileButton.Location = new System.Drawing.Point(90, 393);
            this.queryFromFileButton.Name = "queryFromFileButton";
            this.queryFromFileButton.Size = new System.Drawing.Size(128, 23);
            this.queryFromFileButton.TabIndex = 6;
            this.queryFromFileButton.Text = "&Add Query from File";
            this.queryFromFileButton.ToolTip = "Adds a new Query from your existing SQL file";
            this.queryFromFileButton.Click += new System.EventHandler(this.queryFromFileButton_Click);
            // 
            // queryTopLabel
            // 
            this.queryTopLabel.AllowHtmlString = true;
            this.queryTopLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.queryTopLabel.Location = new System.Drawing.Point(4, 3);
            this.queryTopLabel.Name = "queryTopLabel";
            this.queryTopLabel.Size = new System.Drawing.Size(676, 39);
            this.queryTopLabel.TabIndex = 5;
            this.queryTopLabel.Text = "Click <b>Add Query</b> to add additional queries. Click <b>Edit/Preview</b> to modify query or formatting.\r\n" +
    "\r\nAdd mutliple queries and adjust order.";
            // 
            // listMover
            // 
            this.listMover.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listMover.Appearance.BackColor = Color.Transparent;
            this.listMover.Appearance.Options.UseBackColor = true;
            this.listMover.List = this.queryList;
            this.listMover.Location = new System.Drawing.Point(626, 48);
            this.listMover.Name = "listMover";
            this.listMover.Size = new System.Drawing.Size(29, 339);
            this.listMover.TabIndex = 1;
            // 
            // queryList
            // 
            this.queryList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.queryList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.queryName,
            this.querySQLColumn});
            this.queryList.Location = new System.Drawing.Point(3, 48);
            this.queryList.Name = "queryList";
            this.queryList.OptionsBehavior.Editable = false;
            this.queryList.OptionsBehavior.ResizeNodes = false;
            this.queryList.OptionsMenu.EnableColumnMenu = false;
            this.queryList.OptionsMenu.EnableFooterMenu = false;
            this.queryList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.queryList.OptionsPrint.UsePrintStyles = true;
            this.queryList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.queryList.OptionsView.ShowIndicator = false;
            this.queryList.OptionsView.ShowRoot = false;
            this.queryList.Size = new System.Drawing.Size(623, 339);
            this.queryList.TabIndex = 0;
            this.queryList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.queryList_FocusedNodeChanged);
            this.queryList.SelectionChanged += new System.EventHandler(this.queryList_SelectionChanged);
            this.queryList.DoubleClick += new System.EventHandler(this.queryList_DoubleClick);
            // 
            // queryName
            // 
            this.queryName.Caption = "Query Name";
            this.queryName.FieldName = "QueryName";
            this.queryName.Name = "queryName";
            this.queryName.Visible = true;
            this.queryName.VisibleIndex = 0;
            this.queryName.Width = 142;
            // 
            // querySQLColumn
            // 
            this.querySQLColumn.Caption = "Query";
            this.querySQLColumn.FieldName = "sql";
            this.querySQLColumn.MinWidth = 52;
            this.querySQLColumn.Name = "querySQLColumn";
            this.querySQLColumn.OptionsColumn.AllowEdit = false;
            this.querySQLColumn.OptionsColumn.AllowMove = false;
            this.querySQLColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.querySQLColumn.OptionsColumn.AllowSort = false;
            this.querySQLColumn.OptionsColumn.ReadOnly = true;
            this.querySQLColumn.Visible = true;
            this.querySQLColumn.VisibleIndex = 1;
            this.querySQLColumn.Width = 507;
            // 
            // queryDeleteButton
            // 
            this.queryDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.queryDeleteButton.Location = new System.Drawing.Point(330, 393);
            this.queryDeleteButton.Name = "queryDeleteButton";
            this.queryDeleteButton.Size = new System.Drawing.Size(75, 23);
            this.queryDeleteButton.TabIndex = 4;
            this.queryDeleteButton.Text = "&Remove";
            this.queryDeleteButton.ToolTip = "Remove selected query";
            this.queryDeleteButton.Click += new System.EventHandler(this.queryDeleteButton_Click);
            // 
            // queryEditButton
            // 
            this.queryEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.queryEditButton.Location = new System.Drawing.Point(224, 393);
            this.queryEditButton.Name = "queryEditButton";
            this.queryEditButton.Size = new System.Drawing.Size(100, 23);
            this.queryEditButton.TabIndex = 3;
            this.queryEditButton.Text = "&Edit / Preview";
            this.queryEditButton.ToolTip = "Opens selected query for preview or editing";
            this.queryEditButton.Click += new System.EventHandler(this.queryEditButton_Click);
            // 
            // queryAddButton
            // 
            this.queryAddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.queryAddButton.Location = new System.Drawing.Point(4, 393);
            this.queryAddButton.Name = "queryAddButton";
            this.queryAddButton.Size = new System.Drawing.Size(80, 23);
            this.queryAddButton.TabIndex = 2;
            this.queryAddButton.Text = "&Add Query";
            this.queryAddButton.ToolTip = "Adds new Query";
            this.queryAddButton.Click += new System.EventHandler(this.queryAddButton_Click);
            // 
            // imageListDatabases
            // 
            this.imageListDatabases.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageListDatabases.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListDatabases.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // SmartGridWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(743, 598);
            this.Controls.Add(this.wizardControl);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "SmartGridWizardForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Multiple Database Query";
            this.Load += new System.EventHandler(this.SmartGridWizardForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SmartGridWizardForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.welcomePage.ResumeLayout(false);
            this.welcomePage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkSelectSampleQuery.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCreateCustom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beOpenFromFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOpenExisting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateSelection)).EndInit();
            this.serverPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.serverSplitContainer)).EndInit();
            this.serverSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.serverFilterEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.schemaList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgPickSchemas.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.schemaFilterEdit.Properties)).EndInit();
            this.queryPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.queryList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomePage;
        private DevExpress.XtraWizard.WizardPage serverPage;
        private SplitContainerControl serverSplitContainer;
        private TreeList serverList;
        private TreeListColumn serverColumn;
        private TreeListColumn serverSchemaColumn;
        private TreeList schemaList;
        private ButtonEdit serverFilterEdit;
        private ButtonEdit schemaFilterEdit;
        private DevExpress.XtraWizard.WizardPage queryPage;
        private TreeList queryList;
        private TreeListColumn querySQLColumn;
        private SimpleButton queryDeleteButton;
        private SimpleButton queryEditButton;
        private SimpleButton queryAddButton;
        private System.Windows.Forms.ImageList imageList;
        private TreeListMover listMover;
        private LabelControl labelControl1;
        private TreeList templateSelection;
        private TreeListColumn templateColumn;
        private LabelControl serversTopLabel;
        private LabelControl queryTopLabel;
        private TreeListColumn schemaColumn;
        private System.Windows.Forms.ImageList imageListDatabases;
        private TreeListColumn queryName;
        private RadioGroup rgPickSchemas;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel;
        private LabelControl schemasTopLabel;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanelServers;
        private SimpleButton queryFromFileButton;
        private ButtonEdit beOpenFromFile;
        private CheckEdit checkOpenExisting;
        private CheckEdit checkSelectSampleQuery;
        private CheckEdit checkCreateCustom;
        private DevExpress.XtraTreeList.Columns.TreeListColumn categoryColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;

        public void SetStartPage(int page)
        {
            this.wizardControl.SelectedPageIndex = page;
        }

        internal string FormatWithSchemaLabel(string text, bool plural = false, bool useDefault = false, bool toLowerCase = false)
        {
            string myLabel = this.schemaLabel;
            if (String.IsNullOrEmpty(myLabel) && useDefault)
            {
                if (plural)
                    myLabel = this.defaultSchemaLabelPl;
                else
                    myLabel = this.defaultSchemaLabelSg;
            } else if (plural && !String.IsNullOrEmpty(myLabel))
            {
                myLabel = myLabel + "s";
            }

            if (toLowerCase && myLabel != null)
                myLabel = myLabel.ToLower();

            if (!string.IsNullOrEmpty(myLabel))
                return text.Replace(this.schemaLabelReplaceWord, myLabel);

            return text;
        }
        private string _serversLabel = "This wizard page allows you to select the servers and <<schemaLabel>> you want to query.";
        private string _schemasLabel = "If your SQL is fully-qualified, select <b>Use Fully-Qualified SQL</b> option. To execute the same SQL once for multiple <<schemaLabel>> select  <b>Non-Qualified SQL</b> option and specify <<schemaLabel>> you want to execute your scripts against.";
        private string defaultSchemaLabelSg = "Schema or Database";
        private string defaultSchemaLabelPl = "Schemas or Databases";
        private string schemaLabelReplaceWord = "<<schemaLabel>>";
        private RepositoryItemCheckEdit schemaHeaderCheckEdit;
    }
}
