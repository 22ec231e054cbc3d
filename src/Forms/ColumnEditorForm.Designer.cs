public sealed partial class ColumnEditorForm : Telerik.WinControls.UI.RadForm {
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumnp1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumnp2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumnp3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumnp1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
      Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumntp1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
      Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumndp1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumnp4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1p1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumnp5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      Telerik.WinControls.UI.GridViewCommandColumn gridViewCommandColumn1 = new Telerik.WinControls.UI.GridViewCommandColumn();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1p2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnEditorForm));
      this.gridPanel = new Telerik.WinControls.UI.RadPanel();
      this.pickerPanel = new Telerik.WinControls.UI.RadPanel();
      this.schemaRefLabel = new System.Windows.Forms.Label();
      this.periodTypeLabel = new System.Windows.Forms.Label();
      this.schemaRefDropDown = new Telerik.WinControls.UI.RadDropDownList();
      this.balanceTypeDropDown = new Telerik.WinControls.UI.RadDropDownList();
      this.periodTypeDropDown = new Telerik.WinControls.UI.RadDropDownList();
      this.balanceTypeLabel = new System.Windows.Forms.Label();
      this.editMemberLabel = new System.Windows.Forms.Label();
      this.memberLabel = new System.Windows.Forms.Label();
      this.archetypeLabel = new System.Windows.Forms.Label();
      this.closeEditButton = new Telerik.WinControls.UI.RadButton();
      this.removeMemberButton = new Telerik.WinControls.UI.RadButton();
      this.addMemberButton = new Telerik.WinControls.UI.RadButton();
      this.memberLabelDropDown = new Telerik.WinControls.UI.RadDropDownList();
      this.sourceDropDown = new Telerik.WinControls.UI.RadDropDownList();
      this.archetypeDropDown = new Telerik.WinControls.UI.RadDropDownList();
      this.sourceLabel = new System.Windows.Forms.Label();
      this.defaultLabel = new Telerik.WinControls.UI.RadLabel();
      this.titleLabel = new Telerik.WinControls.UI.RadLabel();
      this.loadDefaultLabel = new Telerik.WinControls.UI.RadLabel();
      this.applyButton = new Telerik.WinControls.UI.RadButton();
      this.gridHostPanel = new Telerik.WinControls.UI.RadPanel();
      this.DataGrid = new Telerik.WinControls.UI.RadGridView();
      this.childTemplate = new Telerik.WinControls.UI.GridViewTemplate();
      this.bottomPanel = new Telerik.WinControls.UI.RadPanel();
      this.deleteTemplateButton = new Telerik.WinControls.UI.RadButton();
      this.addColumnButton = new Telerik.WinControls.UI.RadDropDownButton();
      this.narrowColumnsButton = new Telerik.WinControls.UI.RadButton();
      this.widthButton = new Telerik.WinControls.UI.RadButton();
      this.okButton = new Telerik.WinControls.UI.RadButton();
      this.orderButton = new Telerik.WinControls.UI.RadButton();
      this.resetWidthsButton = new Telerik.WinControls.UI.RadButton();
      this.loadTemplateButton = new Telerik.WinControls.UI.RadDropDownButton();
      this.menuImageList = new System.Windows.Forms.ImageList(this.components);
      this.cellContextMenu = new Telerik.WinControls.UI.RadContextMenu(this.components);
      this.formatItem = new Telerik.WinControls.UI.RadMenuComboItem();
      this.precisionItem = new Telerik.WinControls.UI.RadMenuComboItem();
      this.clearItem = new Telerik.WinControls.UI.RadMenuItem();
      this.copyRowsItem = new Telerik.WinControls.UI.RadMenuItem();
      this.cutRowsItem = new Telerik.WinControls.UI.RadMenuItem();
      this.pasteRowsItem = new Telerik.WinControls.UI.RadMenuItem();
      this.pasteMultipleItem = new Telerik.WinControls.UI.RadMenuItem();
      this.pasteReplaceItem = new Telerik.WinControls.UI.RadMenuItem();
      this.firstSeparatorItem = new Telerik.WinControls.UI.RadMenuSeparatorItem();
      this.moveUpItem = new Telerik.WinControls.UI.RadMenuItem();
      this.secondSeparatorItem = new Telerik.WinControls.UI.RadMenuSeparatorItem();
      this.editItem = new Telerik.WinControls.UI.RadMenuItem();
      this.showItem = new Telerik.WinControls.UI.RadMenuItem();
      this.hideItem = new Telerik.WinControls.UI.RadMenuItem();
      this.iconList = new System.Windows.Forms.ImageList(this.components);
      this.headerContextMenu = new Telerik.WinControls.UI.RadContextMenu(this.components);
      this.collapseAllItem = new Telerik.WinControls.UI.RadMenuItem();
      this.headerItem = new Telerik.WinControls.UI.RadMenuItem();
      this.treeImageList = new System.Windows.Forms.ImageList(this.components);
      this.treeContextMenu = new Telerik.WinControls.UI.RadContextMenu(this.components);
      this.levelTree1 = new Telerik.WinControls.UI.RadTreeView();
      this.levelHeaderPanel1 = new Telerik.WinControls.UI.RadPanel();
      this.levelHeaderLabel1 = new System.Windows.Forms.Label();
      this.levelCloseButton1 = new Telerik.WinControls.UI.RadButton();
      this.levelTree2 = new Telerik.WinControls.UI.RadTreeView();
      this.levelHeaderPanel2 = new Telerik.WinControls.UI.RadPanel();
      this.levelHeaderLabel2 = new System.Windows.Forms.Label();
      this.levelCloseButton2 = new Telerik.WinControls.UI.RadButton();
      this.levelTree3 = new Telerik.WinControls.UI.RadTreeView();
      this.levelHeaderPanel3 = new Telerik.WinControls.UI.RadPanel();
      this.levelHeaderLabel3 = new System.Windows.Forms.Label();
      this.levelCloseButton3 = new Telerik.WinControls.UI.RadButton();
      this.levelTree4 = new Telerik.WinControls.UI.RadTreeView();
      this.levelHeaderPanel4 = new Telerik.WinControls.UI.RadPanel();
      this.levelHeaderLabel4 = new System.Windows.Forms.Label();
      this.levelCloseButton4 = new Telerik.WinControls.UI.RadButton();
      this.levelTree5 = new Telerik.WinControls.UI.RadTreeView();
      this.levelHeaderPanel5 = new Telerik.WinControls.UI.RadPanel();
      this.levelHeaderLabel5 = new System.Windows.Forms.Label();
      this.levelCloseButton5 = new Telerik.WinControls.UI.RadButton();
      this.levelTree6 = new Telerik.WinControls.UI.RadTreeView();
      this.levelHeaderPanel6 = new Telerik.WinControls.UI.RadPanel();
      this.levelHeaderLabel6 = new System.Windows.Forms.Label();
      this.levelCloseButton6 = new Telerik.WinControls.UI.RadButton();
      this.choicePanel = new System.Windows.Forms.FlowLayoutPanel();
      this.valuePanel = new Telerik.WinControls.UI.RadPanel();
      this.overwriteCheck = new System.Windows.Forms.CheckBox();
      this.skipInvalidCheck = new System.Windows.Forms.CheckBox();
      this.valueCloseButton = new Telerik.WinControls.UI.RadButton();
      this.valueOkButton = new Telerik.WinControls.UI.RadButton();
      ((System.ComponentModel.ISupportInitialize)(this.gridPanel)).BeginInit();
      this.gridPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pickerPanel)).BeginInit();
      this.pickerPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.schemaRefDropDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.balanceTypeDropDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.periodTypeDropDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.closeEditButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.removeMemberButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.addMemberButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.memberLabelDropDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.sourceDropDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.archetypeDropDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.defaultLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.titleLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.loadDefaultLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.applyButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridHostPanel)).BeginInit();
      this.gridHostPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.DataGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.DataGrid.MasterTemplate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.childTemplate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
      this.bottomPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.deleteTemplateButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.addColumnButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.narrowColumnsButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.widthButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.orderButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.resetWidthsButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.loadTemplateButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.formatItem.ComboBoxElement)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.precisionItem.ComboBoxElement)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelTree1)).BeginInit();
      this.levelTree1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelHeaderPanel1)).BeginInit();
      this.levelHeaderPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelCloseButton1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelTree2)).BeginInit();
      this.levelTree2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelHeaderPanel2)).BeginInit();
      this.levelHeaderPanel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelCloseButton2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelTree3)).BeginInit();
      this.levelTree3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelHeaderPanel3)).BeginInit();
      this.levelHeaderPanel3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelCloseButton3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelTree4)).BeginInit();
      this.levelTree4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelHeaderPanel4)).BeginInit();
      this.levelHeaderPanel4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelCloseButton4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelTree5)).BeginInit();
      this.levelTree5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelHeaderPanel5)).BeginInit();
      this.levelHeaderPanel5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelCloseButton5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelTree6)).BeginInit();
      this.levelTree6.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelHeaderPanel6)).BeginInit();
      this.levelHeaderPanel6.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelCloseButton6)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.valuePanel)).BeginInit();
      this.valuePanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.valueCloseButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.valueOkButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // gridPanel
      // 
      this.gridPanel.Controls.Add(this.pickerPanel);
      this.gridPanel.Controls.Add(this.defaultLabel);
      this.gridPanel.Controls.Add(this.titleLabel);
      this.gridPanel.Controls.Add(this.loadDefaultLabel);
      this.gridPanel.Controls.Add(this.applyButton);
      this.gridPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.gridPanel.Location = new System.Drawing.Point(0, 0);
      this.gridPanel.Name = "gridPanel";
      this.gridPanel.Size = new System.Drawing.Size(925, 32);
      this.gridPanel.TabIndex = 7;
      // 
      // pickerPanel
      // 
      this.pickerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pickerPanel.BackColor = System.Drawing.Color.Linen;
      this.pickerPanel.Controls.Add(this.schemaRefLabel);
      this.pickerPanel.Controls.Add(this.periodTypeLabel);
      this.pickerPanel.Controls.Add(this.schemaRefDropDown);
      this.pickerPanel.Controls.Add(this.balanceTypeDropDown);
      this.pickerPanel.Controls.Add(this.periodTypeDropDown);
      this.pickerPanel.Controls.Add(this.balanceTypeLabel);
      this.pickerPanel.Controls.Add(this.editMemberLabel);
      this.pickerPanel.Controls.Add(this.memberLabel);
      this.pickerPanel.Controls.Add(this.archetypeLabel);
      this.pickerPanel.Controls.Add(this.closeEditButton);
      this.pickerPanel.Controls.Add(this.removeMemberButton);
      this.pickerPanel.Controls.Add(this.addMemberButton);
      this.pickerPanel.Controls.Add(this.memberLabelDropDown);
      this.pickerPanel.Controls.Add(this.sourceDropDown);
      this.pickerPanel.Controls.Add(this.archetypeDropDown);
      this.pickerPanel.Controls.Add(this.sourceLabel);
      this.pickerPanel.Location = new System.Drawing.Point(2, 31);
      this.pickerPanel.Name = "pickerPanel";
      this.pickerPanel.Size = new System.Drawing.Size(923, 332);
      this.pickerPanel.TabIndex = 11;
      this.pickerPanel.Visible = false;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.pickerPanel.GetChildAt(0).GetChildAt(1))).BoxStyle = Telerik.WinControls.BorderBoxStyle.SingleBorder;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.pickerPanel.GetChildAt(0).GetChildAt(1))).Width = 2F;
      ((Telerik.WinControls.VisualElement)(((Telerik.WinControls.Primitives.BorderPrimitive)(this.pickerPanel.GetChildAt(0).GetChildAt(1))))).ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(32)))), ((int)(((byte)(36)))));
      // 
      // schemaRefLabel
      // 
      this.schemaRefLabel.Location = new System.Drawing.Point(12, 163);
      this.schemaRefLabel.Name = "schemaRefLabel";
      this.schemaRefLabel.Size = new System.Drawing.Size(793, 13);
      this.schemaRefLabel.TabIndex = 23;
      this.schemaRefLabel.Text = "Schema Ref: Concept Defn.";
      // 
      // periodTypeLabel
      // 
      this.periodTypeLabel.Location = new System.Drawing.Point(12, 251);
      this.periodTypeLabel.Name = "periodTypeLabel";
      this.periodTypeLabel.Size = new System.Drawing.Size(793, 13);
      this.periodTypeLabel.TabIndex = 21;
      this.periodTypeLabel.Text = "Period Type";
      // 
      // schemaRefDropDown
      // 
      this.schemaRefDropDown.DropDownAnimationEnabled = true;
      this.schemaRefDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      this.schemaRefDropDown.Location = new System.Drawing.Point(39, 179);
      this.schemaRefDropDown.Name = "schemaRefDropDown";
      this.schemaRefDropDown.ShowImageInEditorArea = true;
      this.schemaRefDropDown.Size = new System.Drawing.Size(583, 20);
      this.schemaRefDropDown.TabIndex = 18;
      ((Telerik.WinControls.UI.RadDropDownListElement)(this.schemaRefDropDown.GetChildAt(0))).DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      // 
      // balanceTypeDropDown
      // 
      this.balanceTypeDropDown.DropDownAnimationEnabled = true;
      this.balanceTypeDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      this.balanceTypeDropDown.Location = new System.Drawing.Point(39, 223);
      this.balanceTypeDropDown.Name = "balanceTypeDropDown";
      this.balanceTypeDropDown.ShowImageInEditorArea = true;
      this.balanceTypeDropDown.Size = new System.Drawing.Size(583, 20);
      this.balanceTypeDropDown.TabIndex = 19;
      ((Telerik.WinControls.UI.RadDropDownListElement)(this.balanceTypeDropDown.GetChildAt(0))).DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      // 
      // periodTypeDropDown
      // 
      this.periodTypeDropDown.DropDownAnimationEnabled = true;
      this.periodTypeDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      this.periodTypeDropDown.Location = new System.Drawing.Point(39, 268);
      this.periodTypeDropDown.Name = "periodTypeDropDown";
      this.periodTypeDropDown.ShowImageInEditorArea = true;
      this.periodTypeDropDown.Size = new System.Drawing.Size(583, 20);
      this.periodTypeDropDown.TabIndex = 20;
      ((Telerik.WinControls.UI.RadDropDownListElement)(this.periodTypeDropDown.GetChildAt(0))).DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      // 
      // balanceTypeLabel
      // 
      this.balanceTypeLabel.Location = new System.Drawing.Point(12, 207);
      this.balanceTypeLabel.Name = "balanceTypeLabel";
      this.balanceTypeLabel.Size = new System.Drawing.Size(793, 13);
      this.balanceTypeLabel.TabIndex = 22;
      this.balanceTypeLabel.Text = "Balance Type: ";
      // 
      // editMemberLabel
      // 
      this.editMemberLabel.AutoSize = true;
      this.editMemberLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.editMemberLabel.Location = new System.Drawing.Point(12, 9);
      this.editMemberLabel.Name = "editMemberLabel";
      this.editMemberLabel.Size = new System.Drawing.Size(299, 13);
      this.editMemberLabel.TabIndex = 17;
      this.editMemberLabel.Text = "Edit Member";
      // 
      // memberLabel
      // 
      this.memberLabel.Location = new System.Drawing.Point(12, 35);
      this.memberLabel.Name = "memberLabel";
      this.memberLabel.Size = new System.Drawing.Size(793, 13);
      this.memberLabel.TabIndex = 16;
      this.memberLabel.Text = "Label";
      // 
      // archetypeLabel
      // 
      this.archetypeLabel.Location = new System.Drawing.Point(12, 123);
      this.archetypeLabel.Name = "archetypeLabel";
      this.archetypeLabel.Size = new System.Drawing.Size(793, 13);
      this.archetypeLabel.TabIndex = 14;
      this.archetypeLabel.Text = "Archetype:";
      // 
      // closeEditButton
      // 
      this.closeEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.closeEditButton.Location = new System.Drawing.Point(811, 301);
      this.closeEditButton.Name = "closeEditButton";
      this.closeEditButton.Size = new System.Drawing.Size(96, 24);
      this.closeEditButton.TabIndex = 9;
      this.closeEditButton.Text = "Close";
      this.closeEditButton.Click += new System.EventHandler(this.HidePanel);
      // 
      // removeMemberButton
      // 
      this.removeMemberButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.removeMemberButton.Location = new System.Drawing.Point(709, 301);
      this.removeMemberButton.Name = "removeMemberButton";
      this.removeMemberButton.Size = new System.Drawing.Size(96, 24);
      this.removeMemberButton.TabIndex = 6;
      this.removeMemberButton.Text = "&Remove";
      this.removeMemberButton.Visible = false;
      this.removeMemberButton.Click += new System.EventHandler(this.SaveSelection);
      // 
      // addMemberButton
      // 
      this.addMemberButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.addMemberButton.Location = new System.Drawing.Point(607, 301);
      this.addMemberButton.Name = "addMemberButton";
      this.addMemberButton.Size = new System.Drawing.Size(96, 24);
      this.addMemberButton.TabIndex = 8;
      this.addMemberButton.Text = "&Add";
      this.addMemberButton.Visible = false;
      this.addMemberButton.Click += new System.EventHandler(delegate(object sender, System.EventArgs args) {
        ApplyPendingUpdates();
        if (this.selectedColumnIndex < this.fixedColumnCount) {
          this.pickerPanel.Visible = false;
          this.DataGrid.Enabled = true;
          this.gridPanel.Enabled = true;
          return;
        }
        string columnName = string.Empty;
        string columnKey = BuildColumnKey(0, out columnName);
        if (this.DataGrid.Columns.Contains(columnKey)) {
          Notifier.ShowWarning("Column value already exists!");
          return;
        }
        bool anyRequired = false;
        int i;
        for (i = 1; i < this.levelTrees.Count; i++) {
          if (this.levelDropDowns[i].Visible) {
            if (this.levelTrees[i].CheckBoxes && this.levelTrees[i].CheckedNodes.Count <= 0) {
              anyRequired = true;
            } else if (!this.levelTrees[i].CheckBoxes && this.levelTrees[i].SelectedNodes.Count <= 0) {
              anyRequired = true;
            }
          }
        }
        if (anyRequired) {
          Notifier.ShowWarning("One or more categories are blank.");
          return;
        }
        this.pickerPanel.Visible = false;
        this.applyButton.Enabled = true;
        this.gridPanel.Height = 32;
        int j;
        for (j = 1; j <= this.levelTrees.Count; j++) {
          this.levelTrees[j].Visible = false;
        }
        System.Data.DataTable dataTable = this.dataStore.HierarchyTable;
        System.Data.DataTable sourceTable = dataTable;
        System.Data.DataRow dRow;
        string preferredLabel;
        int i1;
        foreach (System.Data.DataRow aDataRow in sourceTable.Select("DataType=3 and Concept=" + SqlEscaper.Escape(((Telerik.WinControls.UI.GridViewColumn)(this.DataGrid.Columns[this.selectedColumnIndex])).Name) + " and SourceXbrlFrameNs=" + SqlEscaper.Escape(this.GroupName) + " and EntityID=" + SqlEscaper.Escape(this.ItemNote))) {
          aDataRow["Concept"] = columnKey;
        }
        ((Telerik.WinControls.UI.GridViewColumn)(this.DataGrid.Columns[this.selectedColumnIndex])).HeaderText = columnName;
        ((Telerik.WinControls.UI.GridViewColumn)(this.DataGrid.Columns[this.selectedColumnIndex])).Name = columnKey;
        dRow = this.rowLocator.FindFirstRow(this.dataStore.HierarchyTable, "RowCategory=1 and XVal=" + SqlEscaper.Escape(this.ItemName) + " and SourceXbrlFrameNs=" + SqlEscaper.Escape(this.GroupName) + " and EntityID=" + SqlEscaper.Escape(this.ItemNote) + " and DataType=1");
        if (dRow == null) {
          dRow = this.dataStore.HierarchyTable.NewRow();
          this.dataStore.HierarchyTable.Rows.Add(dRow);
          dRow["ConceptRowID"] = System.Guid.NewGuid().ToString();
          dRow["XVal"] = this.ItemName;
          dRow["RowCategory"] = 1;
          dRow["EntityID"] = this.ItemNote;
          dRow["SourceArchetype"] = this.dataStore.DefaultOwner;
          dRow["SourceXbrlFrameNs"] = this.GroupName;
        }
        preferredLabel = string.Empty;
        for (i1 = this.fixedColumnCount; i1 < this.DataGrid.ColumnCount; i1++) {
          preferredLabel += ((Telerik.WinControls.UI.GridViewColumn)(this.DataGrid.Columns[i1])).Name + "|";
        }
        preferredLabel = preferredLabel.Trim('|');
        dRow["Units"] = preferredLabel;
        this.dataStore.IsEditing = true;
        SaveColumnLayout();
        using (this.DataGrid.DeferRefresh()) {
          RefreshCellValues(this.DataGrid.Rows[0]);
        }
      });
      // 
      // memberLabelDropDown
      // 
      this.memberLabelDropDown.DropDownAnimationEnabled = true;
      this.memberLabelDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      this.memberLabelDropDown.Location = new System.Drawing.Point(39, 51);
      this.memberLabelDropDown.Name = "memberLabelDropDown";
      this.memberLabelDropDown.ShowImageInEditorArea = true;
      this.memberLabelDropDown.Size = new System.Drawing.Size(583, 20);
      this.memberLabelDropDown.TabIndex = 3;
      ((Telerik.WinControls.UI.RadDropDownListElement)(this.memberLabelDropDown.GetChildAt(0))).DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      // 
      // sourceDropDown
      // 
      this.sourceDropDown.DropDownAnimationEnabled = true;
      this.sourceDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      this.sourceDropDown.Location = new System.Drawing.Point(39, 95);
      this.sourceDropDown.Name = "sourceDropDown";
      this.sourceDropDown.ShowImageInEditorArea = true;
      this.sourceDropDown.Size = new System.Drawing.Size(583, 20);
      this.sourceDropDown.TabIndex = 4;
      ((Telerik.WinControls.UI.RadDropDownListElement)(this.sourceDropDown.GetChildAt(0))).DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      // 
      // archetypeDropDown
      // 
      this.archetypeDropDown.DropDownAnimationEnabled = true;
      this.archetypeDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      this.archetypeDropDown.Location = new System.Drawing.Point(39, 140);
      this.archetypeDropDown.Name = "archetypeDropDown";
      this.archetypeDropDown.ShowImageInEditorArea = true;
      this.archetypeDropDown.Size = new System.Drawing.Size(583, 20);
      this.archetypeDropDown.TabIndex = 5;
      ((Telerik.WinControls.UI.RadDropDownListElement)(this.archetypeDropDown.GetChildAt(0))).DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      // 
      // sourceLabel
      // 
      this.sourceLabel.Location = new System.Drawing.Point(12, 79);
      this.sourceLabel.Name = "sourceLabel";
      this.sourceLabel.Size = new System.Drawing.Size(793, 13);
      this.sourceLabel.TabIndex = 15;
      this.sourceLabel.Text = "Source: Document";
      // 
      // defaultLabel
      // 
      this.defaultLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.defaultLabel.ForeColor = System.Drawing.Color.Red;
      this.defaultLabel.Location = new System.Drawing.Point(614, 8);
      this.defaultLabel.Name = "defaultLabel";
      ((Telerik.WinControls.VisualElement)(this.defaultLabel.RootElement)).ForeColor = System.Drawing.Color.Red;
      this.defaultLabel.Size = new System.Drawing.Size(67, 18);
      this.defaultLabel.TabIndex = 9;
      this.defaultLabel.Text = "Load Default";
      // 
      // titleLabel
      // 
      this.titleLabel.AutoSize = false;
      this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
      this.titleLabel.ForeColor = System.Drawing.Color.Maroon;
      this.titleLabel.Location = new System.Drawing.Point(7, 7);
      this.titleLabel.Name = "titleLabel";
      ((Telerik.WinControls.VisualElement)(this.titleLabel.RootElement)).ForeColor = System.Drawing.Color.Maroon;
      this.titleLabel.Size = new System.Drawing.Size(553, 19);
      this.titleLabel.TabIndex = 10;
      this.titleLabel.Text = "AlsaVel - ";
      // 
      // loadDefaultLabel
      // 
      this.loadDefaultLabel.Location = new System.Drawing.Point(568, 8);
      this.loadDefaultLabel.Name = "loadDefaultLabel";
      this.loadDefaultLabel.Size = new System.Drawing.Size(44, 18);
      this.loadDefaultLabel.TabIndex = 8;
      this.loadDefaultLabel.Text = "Load Default";
      // 
      // applyButton
      // 
      this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.applyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.applyButton.ForeColor = System.Drawing.Color.Red;
      this.applyButton.Location = new System.Drawing.Point(782, 4);
      this.applyButton.Name = "applyButton";
      ((Telerik.WinControls.VisualElement)(this.applyButton.RootElement)).ForeColor = System.Drawing.Color.Red;
      this.applyButton.Size = new System.Drawing.Size(139, 24);
      this.applyButton.TabIndex = 7;
      this.applyButton.Text = "Edit Dimensions";
      this.applyButton.Click += new System.EventHandler(this.OnCancelClick);
      // 
      // applyButton
      // 
      ((Telerik.WinControls.RadItem)(this.applyButton.GetChildAt(0))).Text = "Edit Dimensions";
      ((Telerik.WinControls.VisualElement)(((Telerik.WinControls.UI.RadButtonElement)(this.applyButton.GetChildAt(0))))).ForeColor = System.Drawing.Color.Crimson;
      ((Telerik.WinControls.VisualElement)(((Telerik.WinControls.Primitives.FillPrimitive)(this.applyButton.GetChildAt(0).GetChildAt(0))))).ForeColor = System.Drawing.Color.DarkRed;
      // 
      // gridHostPanel
      // 
      this.gridHostPanel.Controls.Add(this.DataGrid);
      this.gridHostPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridHostPanel.Location = new System.Drawing.Point(0, 32);
      this.gridHostPanel.Name = "gridHostPanel";
      this.gridHostPanel.Size = new System.Drawing.Size(925, 409);
      this.gridHostPanel.TabIndex = 8;
      ((Telerik.WinControls.RadElement)(((Telerik.WinControls.Primitives.BorderPrimitive)(this.gridHostPanel.GetChildAt(0).GetChildAt(1))))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
      // 
      // DataGrid
      // 
      this.DataGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(240)))), ((int)(((byte)(249)))));
      this.DataGrid.Cursor = System.Windows.Forms.Cursors.Default;
      this.DataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.DataGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.DataGrid.ForeColor = System.Drawing.Color.Black;
      this.DataGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.DataGrid.Location = new System.Drawing.Point(0, 0);
      // 
      // 
      // 
      this.DataGrid.MasterTemplate.AllowAddNewRow = false;
      this.DataGrid.MasterTemplate.AllowDragToGroup = false;
      gridViewTextBoxColumnp1.EnableExpressionEditor = false;
      gridViewTextBoxColumnp1.FieldName = "TempLabelValue";
      gridViewTextBoxColumnp1.FormatString = "";
      gridViewTextBoxColumnp1.HeaderText = "Label/Description";
      gridViewTextBoxColumnp1.Name = "TempColumnName";
      gridViewTextBoxColumnp1.ReadOnly = true;
      gridViewTextBoxColumnp1.Width = 617;
      gridViewTextBoxColumnp2.EnableExpressionEditor = false;
      gridViewTextBoxColumnp2.FieldName = "RowType";
      gridViewTextBoxColumnp2.HeaderText = "Label Type";
      gridViewTextBoxColumnp2.IsVisible = false;
      gridViewTextBoxColumnp2.Name = "RowTypeCol";
      gridViewTextBoxColumnp3.EnableExpressionEditor = false;
      gridViewTextBoxColumnp3.FieldName = "YVal";
      gridViewTextBoxColumnp3.HeaderText = "Label Type";
      gridViewTextBoxColumnp3.IsVisible = false;
      gridViewTextBoxColumnp3.Name = "DataValue";
      this.DataGrid.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumnp1,
            gridViewTextBoxColumnp2,
            gridViewTextBoxColumnp3});
      this.DataGrid.MasterTemplate.EnableFiltering = true;
      this.DataGrid.MasterTemplate.Templates.AddRange(new Telerik.WinControls.UI.GridViewTemplate[] {
            this.childTemplate});
      this.DataGrid.Name = "DataGrid";
      this.DataGrid.RightToLeft = System.Windows.Forms.RightToLeft.No;
      ((Telerik.WinControls.VisualElement)(this.DataGrid.RootElement)).ForeColor = System.Drawing.Color.Black;
      this.DataGrid.ShowGroupPanel = false;
      this.DataGrid.Size = new System.Drawing.Size(925, 409);
      this.DataGrid.TabIndex = 1;
      this.DataGrid.Text = "radGridView1";
      // 
      // childTemplate
      // 
      this.childTemplate.AutoGenerateColumns = false;
      gridViewComboBoxColumnp1.DisplayMember = null;
      gridViewComboBoxColumnp1.EnableExpressionEditor = false;
      gridViewComboBoxColumnp1.FieldName = "SourceXbrlFrameNs";
      gridViewComboBoxColumnp1.HeaderText = "Source";
      gridViewComboBoxColumnp1.Name = "Source";
      gridViewComboBoxColumnp1.ReadOnly = true;
      gridViewComboBoxColumnp1.ValueMember = null;
      gridViewComboBoxColumntp1.DisplayMember = null;
      gridViewComboBoxColumntp1.EnableExpressionEditor = false;
      gridViewComboBoxColumntp1.HeaderText = "PeriodType";
      gridViewComboBoxColumntp1.Name = "PeriodType";
      gridViewComboBoxColumntp1.ValueMember = null;
      gridViewComboBoxColumndp1.DisplayMember = null;
      gridViewComboBoxColumndp1.EnableExpressionEditor = false;
      gridViewComboBoxColumndp1.HeaderText = "BalanceType";
      gridViewComboBoxColumndp1.Name = "BalanceType";
      gridViewComboBoxColumndp1.ValueMember = null;
      gridViewTextBoxColumnp4.AutoEllipsis = false;
      gridViewTextBoxColumnp4.EnableExpressionEditor = false;
      gridViewTextBoxColumnp4.FieldName = "Units";
      gridViewTextBoxColumnp4.HeaderText = "Units";
      gridViewTextBoxColumnp4.Name = "SourceColumn";
      gridViewTextBoxColumn1p1.EnableExpressionEditor = false;
      gridViewTextBoxColumn1p1.FieldName = "XVal";
      gridViewTextBoxColumn1p1.HeaderText = "TempColumnName";
      gridViewTextBoxColumn1p1.IsVisible = false;
      gridViewTextBoxColumn1p1.Name = "RowCategoryCol";
      gridViewTextBoxColumnp5.EnableExpressionEditor = false;
      gridViewTextBoxColumnp5.FieldName = "Archetype";
      gridViewTextBoxColumnp5.HeaderText = "TempColumnName";
      gridViewTextBoxColumnp5.IsVisible = false;
      gridViewTextBoxColumnp5.Name = "DataValue";
      gridViewCommandColumn1.AllowResize = false;
      gridViewCommandColumn1.DefaultText = "Remove";
      gridViewCommandColumn1.EnableExpressionEditor = false;
      gridViewCommandColumn1.HeaderText = "Remove";
      gridViewCommandColumn1.MaxWidth = 40;
      gridViewCommandColumn1.Name = "gridViewCommandColumn1";
      gridViewCommandColumn1.UseDefaultText = true;
      gridViewCommandColumn1.Width = 40;
      gridViewTextBoxColumn1p2.EnableExpressionEditor = false;
      gridViewTextBoxColumn1p2.FieldName = "SourceDataRowTemplate";
      gridViewTextBoxColumn1p2.HeaderText = "TempColumnName";
      gridViewTextBoxColumn1p2.IsVisible = false;
      gridViewTextBoxColumn1p2.Name = "SourceDataRowTemplate";
      gridViewTextBoxColumn1p2.ReadOnly = true;
      this.childTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewComboBoxColumnp1,
            gridViewComboBoxColumntp1,
            gridViewComboBoxColumndp1,
            gridViewTextBoxColumnp4,
            gridViewTextBoxColumn1p1,
            gridViewTextBoxColumnp5,
            gridViewCommandColumn1,
            gridViewTextBoxColumn1p2});
      // 
      // bottomPanel
      // 
      this.bottomPanel.Controls.Add(this.deleteTemplateButton);
      this.bottomPanel.Controls.Add(this.addColumnButton);
      this.bottomPanel.Controls.Add(this.narrowColumnsButton);
      this.bottomPanel.Controls.Add(this.widthButton);
      this.bottomPanel.Controls.Add(this.okButton);
      this.bottomPanel.Controls.Add(this.orderButton);
      this.bottomPanel.Controls.Add(this.resetWidthsButton);
      this.bottomPanel.Controls.Add(this.loadTemplateButton);
      this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.bottomPanel.Location = new System.Drawing.Point(0, 441);
      this.bottomPanel.Name = "bottomPanel";
      this.bottomPanel.Size = new System.Drawing.Size(925, 34);
      this.bottomPanel.TabIndex = 9;
      ((Telerik.WinControls.RadElement)(((Telerik.WinControls.Primitives.BorderPrimitive)(this.bottomPanel.GetChildAt(0).GetChildAt(1))))).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
      // 
      // deleteTemplateButton
      // 
      this.deleteTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.deleteTemplateButton.ImageIndex = 1;
      this.deleteTemplateButton.Location = new System.Drawing.Point(280, 3);
      this.deleteTemplateButton.Name = "deleteTemplateButton";
      this.deleteTemplateButton.Size = new System.Drawing.Size(127, 29);
      this.deleteTemplateButton.TabIndex = 18;
      this.deleteTemplateButton.Text = "Delete Template";
      this.deleteTemplateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.deleteTemplateButton.Click += new System.EventHandler(delegate(object sender, System.EventArgs args) {
        if (Notifier.AskQuestion("Are you sure you want to delete this Data Row?") != System.Windows.Forms.DialogResult.Yes) {
          return;
        }
        System.Data.DataTable dataTable = this.dataStore.HierarchyTable;
        System.Data.DataTable dtUnitsvea = dataTable;
        System.Data.DataRow[] unitsDataRows = dtUnitsvea.Select("DataType=5 and SourceXbrlFrameNs=" + SqlEscaper.Escape(this.GroupName) + " and EntityID=" + SqlEscaper.Escape(this.ItemNote) + " and IsDeleted=0");
        foreach (System.Data.DataRow unitsDataRow in unitsDataRows) {
          unitsDataRow["IsDeleted"] = 1;
        }
        System.Data.DataTable templateTable = dataTable;
        System.Data.DataRow[] dataTableDataRows = templateTable.Select("DataType=5 and SourceXbrlFrameNs=" + SqlEscaper.Escape(this.sourceGroupName) + " and EntityID=" + SqlEscaper.Escape(this.ItemNote) + " and IsDeleted=0");
        foreach (System.Data.DataRow dataTableDataRow in dataTableDataRows) {
          this.GetOrCreateRecordWithFlag(ValueConverter.bpc(dataTableDataRow["DataCellID"]), this.dataStore.HierarchyTable, ValueConverter.bpf(dataTableDataRow["XVal"]), ValueConverter.bpf(dataTableDataRow["YVal"]), ValueConverter.bpf(dataTableDataRow["Concept"]), dataTableDataRow["Units"], dataTableDataRow["PeriodType"], dataTableDataRow["BalanceType"], true);
        }
        this.Close();
        ColumnEditorForm modelFormObj = new ColumnEditorForm(this.dataStore, this.ItemNote, this.ItemName, this.GroupName, false);
        modelFormObj.Show(this.dataStore);
        modelFormObj.Top = this.Top;
        modelFormObj.Left = this.Left;
      });
      // 
      // addColumnButton
      // 
      this.addColumnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.addColumnButton.ForeColor = System.Drawing.Color.DarkBlue;
      this.addColumnButton.Location = new System.Drawing.Point(673, 3);
      this.addColumnButton.Name = "addColumnButton";
      ((Telerik.WinControls.VisualElement)(this.addColumnButton.RootElement)).ForeColor = System.Drawing.Color.DarkBlue;
      this.addColumnButton.Size = new System.Drawing.Size(167, 29);
      this.addColumnButton.TabIndex = 17;
      this.addColumnButton.Text = "Save Template";
      this.addColumnButton.Click += new System.EventHandler(this.RebuildColumnChoices);
      // 
      // addColumnButton
      // 
      ((Telerik.WinControls.RadItem)(this.addColumnButton.GetChildAt(0))).Text = "Save Template";
      ((Telerik.WinControls.VisualElement)(((Telerik.WinControls.UI.RadDropDownButtonElement)(this.addColumnButton.GetChildAt(0))))).ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(0)))), ((int)(((byte)(198)))));
      // 
      // narrowColumnsButton
      // 
      this.narrowColumnsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.narrowColumnsButton.ImageIndex = 4;
      this.narrowColumnsButton.Location = new System.Drawing.Point(217, 3);
      this.narrowColumnsButton.Name = "narrowColumnsButton";
      this.narrowColumnsButton.Size = new System.Drawing.Size(59, 29);
      this.narrowColumnsButton.TabIndex = 15;
      this.narrowColumnsButton.Text = "&Price";
      this.narrowColumnsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.narrowColumnsButton.Click += new System.EventHandler(delegate(object sender, System.EventArgs args) {
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        for (int i = this.fixedColumnCount; i < this.DataGrid.Columns.Count; i++) {
          int colWidth = ((Telerik.WinControls.UI.GridViewColumn)(this.DataGrid.Columns[i])).Width - 50;
          colWidth = colWidth < 18 ? 18 : colWidth;
          ((Telerik.WinControls.UI.GridViewColumn)(this.DataGrid.Columns[i])).Width = colWidth;
        }
        this.Cursor = System.Windows.Forms.Cursors.Default;
      });
      // 
      // widthButton
      // 
      this.widthButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.widthButton.ImageIndex = 4;
      this.widthButton.Location = new System.Drawing.Point(153, 3);
      this.widthButton.Name = "widthButton";
      this.widthButton.Size = new System.Drawing.Size(60, 29);
      this.widthButton.TabIndex = 14;
      this.widthButton.Text = "&Width";
      this.widthButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.widthButton.Click += new System.EventHandler(this.OnWidthClick);
      // 
      // okButton
      // 
      this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.okButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.okButton.Location = new System.Drawing.Point(844, 3);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(78, 29);
      this.okButton.TabIndex = 7;
      this.okButton.Text = "OK";
      this.okButton.Click += new System.EventHandler(this.RebuildColumns);
      // 
      // orderButton
      // 
      this.orderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.orderButton.ImageIndex = 0;
      this.orderButton.Location = new System.Drawing.Point(78, 3);
      this.orderButton.Name = "orderButton";
      this.orderButton.Size = new System.Drawing.Size(71, 29);
      this.orderButton.TabIndex = 13;
      this.orderButton.Text = "&Order";
      this.orderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.orderButton.Click += new System.EventHandler(this.OnOrderClick);
      // 
      // resetWidthsButton
      // 
      this.resetWidthsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.resetWidthsButton.ImageIndex = 1;
      this.resetWidthsButton.Location = new System.Drawing.Point(3, 3);
      this.resetWidthsButton.Name = "resetWidthsButton";
      this.resetWidthsButton.Size = new System.Drawing.Size(71, 29);
      this.resetWidthsButton.TabIndex = 12;
      this.resetWidthsButton.Text = "Reset";
      this.resetWidthsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.resetWidthsButton.Click += new System.EventHandler(delegate(object sender, System.EventArgs args) {
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        for (int i = this.fixedColumnCount; i < this.DataGrid.ColumnCount; i++) {
          ((Telerik.WinControls.UI.GridViewColumn)(this.DataGrid.Columns[i])).AllowResize = true;
          ((Telerik.WinControls.UI.GridViewColumn)(this.DataGrid.Columns[i])).Width = 100;
        }
        this.Cursor = System.Windows.Forms.Cursors.Default;
      });
      // 
      // loadTemplateButton
      // 
      this.loadTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.loadTemplateButton.Location = new System.Drawing.Point(563, 3);
      this.loadTemplateButton.Name = "loadTemplateButton";
      this.loadTemplateButton.Size = new System.Drawing.Size(104, 29);
      this.loadTemplateButton.TabIndex = 11;
      this.loadTemplateButton.Text = "Load Template";
      // 
      // menuImageList
      // 
      AddBlankImages(this.menuImageList, 14);
      this.menuImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.menuImageList.Images.SetKeyName(0, "(none)");
      this.menuImageList.Images.SetKeyName(1, "Delete");
      this.menuImageList.Images.SetKeyName(2, "Add");
      this.menuImageList.Images.SetKeyName(3, "arrow_pink_114.ico");
      this.menuImageList.Images.SetKeyName(4, "back.ico");
      this.menuImageList.Images.SetKeyName(5, "forward.ico");
      this.menuImageList.Images.SetKeyName(6, "Create.bmp");
      this.menuImageList.Images.SetKeyName(7, "Excel.ico");
      this.menuImageList.Images.SetKeyName(8, "Paste.bmp");
      this.menuImageList.Images.SetKeyName(9, "Disk.ico");
      this.menuImageList.Images.SetKeyName(10, "Disk1.ico");
      this.menuImageList.Images.SetKeyName(11, "forward.ico");
      this.menuImageList.Images.SetKeyName(12, "backward.ico");
      this.menuImageList.Images.SetKeyName(13, "trash.png");
      // 
      // cellContextMenu
      // 
      this.cellContextMenu.ImageList = this.menuImageList;
      this.cellContextMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.formatItem,
            this.precisionItem,
            this.clearItem,
            this.firstSeparatorItem,
            this.moveUpItem,
            this.secondSeparatorItem,
            this.editItem,
            this.showItem,
            this.hideItem});
      // 
      // formatItem
      // 
      this.formatItem.AccessibleDescription = "Save template";
      this.formatItem.AccessibleName = "Save template";
      // 
      // formatItem
      // 
      this.formatItem.ComboBoxElement.ArrowButtonMinWidth = 16;
      this.formatItem.ComboBoxElement.DefaultValue = null;
      ((Telerik.WinControls.UI.EditorBaseElement)(this.formatItem.ComboBoxElement)).EditorElement = this.formatItem.ComboBoxElement;
      ((Telerik.WinControls.UI.EditorBaseElement)(this.formatItem.ComboBoxElement)).EditorManager = null;
      ((Telerik.WinControls.UI.EditorBaseElement)(this.formatItem.ComboBoxElement)).Focusable = true;
      this.formatItem.ComboBoxElement.MaxValue = null;
      this.formatItem.ComboBoxElement.MinValue = null;
      this.formatItem.ComboBoxElement.NullTextColor = System.Drawing.SystemColors.GrayText;
      this.formatItem.ComboBoxElement.NullValue = null;
      ((Telerik.WinControls.UI.PopupEditorBaseElement)(this.formatItem.ComboBoxElement)).OwnerOffset = 0;
      this.formatItem.ComboBoxElement.Value = null;
      this.formatItem.Image = null;
      this.formatItem.ImageIndex = 2;
      this.formatItem.Name = "Save template";
      this.formatItem.Text = "Save template";
      this.formatItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // precisionItem
      // 
      this.precisionItem.AccessibleDescription = "Save template";
      this.precisionItem.AccessibleName = "Save template";
      // 
      // precisionItem
      // 
      this.precisionItem.ComboBoxElement.ArrowButtonMinWidth = 16;
      this.precisionItem.ComboBoxElement.DefaultValue = null;
      ((Telerik.WinControls.UI.EditorBaseElement)(this.precisionItem.ComboBoxElement)).EditorElement = this.precisionItem.ComboBoxElement;
      ((Telerik.WinControls.UI.EditorBaseElement)(this.precisionItem.ComboBoxElement)).EditorManager = null;
      ((Telerik.WinControls.UI.EditorBaseElement)(this.precisionItem.ComboBoxElement)).Focusable = true;
      this.precisionItem.ComboBoxElement.MaxValue = null;
      this.precisionItem.ComboBoxElement.MinValue = null;
      this.precisionItem.ComboBoxElement.NullTextColor = System.Drawing.SystemColors.GrayText;
      this.precisionItem.ComboBoxElement.NullValue = null;
      ((Telerik.WinControls.UI.PopupEditorBaseElement)(this.precisionItem.ComboBoxElement)).OwnerOffset = 0;
      this.precisionItem.ComboBoxElement.Value = null;
      this.precisionItem.Image = null;
      this.precisionItem.ImageIndex = 3;
      this.precisionItem.Name = "Delete template";
      this.precisionItem.Text = "Save template";
      this.precisionItem.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
      // 
      // clearItem
      // 
      this.clearItem.AccessibleDescription = "Copy";
      this.clearItem.AccessibleName = "Copy";
      this.clearItem.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.copyRowsItem,
            this.cutRowsItem,
            this.pasteRowsItem,
            this.pasteMultipleItem,
            this.pasteReplaceItem});
      this.clearItem.Name = "Copy";
      this.clearItem.Text = "Copy";
      this.clearItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // copyRowsItem
      // 
      this.copyRowsItem.AccessibleDescription = "Copy rows";
      this.copyRowsItem.AccessibleName = "Copy";
      this.copyRowsItem.Name = "Copy rows";
      this.copyRowsItem.Tag = "radmenuitemtag.copy";
      this.copyRowsItem.Text = "Copy";
      this.copyRowsItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // cutRowsItem
      // 
      this.cutRowsItem.AccessibleDescription = "Cut";
      this.cutRowsItem.AccessibleName = "Cut";
      this.cutRowsItem.Name = "Cut rows";
      this.cutRowsItem.Tag = "radmenuitemtag.cut";
      this.cutRowsItem.Text = "Cut";
      this.cutRowsItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // pasteRowsItem
      // 
      this.pasteRowsItem.AccessibleDescription = "Paste";
      this.pasteRowsItem.AccessibleName = "Paste";
      this.pasteRowsItem.Name = "Paste rows";
      this.pasteRowsItem.Tag = "radmenuitemtag.paste";
      this.pasteRowsItem.Text = "Paste";
      this.pasteRowsItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // pasteMultipleItem
      // 
      this.pasteMultipleItem.AccessibleDescription = "Paste Multiple";
      this.pasteMultipleItem.AccessibleName = "Paste Multiple";
      this.pasteMultipleItem.Name = "Paste Multiple";
      this.pasteMultipleItem.Tag = "radmenuitemtag.paste_multiple";
      this.pasteMultipleItem.Text = "Paste Multiple";
      this.pasteMultipleItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // pasteReplaceItem
      // 
      this.pasteReplaceItem.AccessibleDescription = "Paste Replace";
      this.pasteReplaceItem.AccessibleName = "Paste Replace";
      this.pasteReplaceItem.Name = "Paste Replace";
      this.pasteReplaceItem.Tag = "radmenuitemtag.paste_replace";
      this.pasteReplaceItem.Text = "Paste Replace";
      this.pasteReplaceItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // firstSeparatorItem
      // 
      this.firstSeparatorItem.AccessibleDescription = "---";
      this.firstSeparatorItem.AccessibleName = "---";
      this.firstSeparatorItem.Name = "---";
      this.firstSeparatorItem.Text = "---";
      this.firstSeparatorItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // moveUpItem
      // 
      this.moveUpItem.AccessibleDescription = "Move up";
      this.moveUpItem.AccessibleName = "Move up";
      this.moveUpItem.Image = null;
      this.moveUpItem.ImageIndex = 0;
      this.moveUpItem.Name = "Move up";
      this.moveUpItem.Tag = "radmenuitemtag.moveup";
      this.moveUpItem.Text = "Move up";
      this.moveUpItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // secondSeparatorItem
      // 
      this.secondSeparatorItem.AccessibleDescription = "---";
      this.secondSeparatorItem.AccessibleName = "---";
      this.secondSeparatorItem.Name = "---";
      this.secondSeparatorItem.Text = "---";
      this.secondSeparatorItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // editItem
      // 
      this.editItem.AccessibleDescription = "Remove";
      this.editItem.AccessibleName = "Remove";
      this.editItem.Image = null;
      this.editItem.ImageIndex = 4;
      this.editItem.Name = "Remove";
      this.editItem.Tag = "radmenuitemtag.delete";
      this.editItem.Text = "Remove";
      this.editItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // showItem
      // 
      this.showItem.AccessibleDescription = "Keep only";
      this.showItem.AccessibleName = "Keep only";
      this.showItem.Image = null;
      this.showItem.ImageIndex = 5;
      this.showItem.Name = "Keep only";
      this.showItem.Tag = "radmenuitemtag.keeponly";
      this.showItem.Text = "Keep only";
      this.showItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // hideItem
      // 
      this.hideItem.AccessibleDescription = "Move down";
      this.hideItem.AccessibleName = "Move down";
      this.hideItem.Image = null;
      this.hideItem.ImageIndex = 6;
      this.hideItem.Name = "Move down";
      this.hideItem.Tag = "radmenuitemtag.movedown";
      this.hideItem.Text = "Move down";
      this.hideItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // iconList
      // 
      AddBlankImages(this.iconList, 8);
      this.iconList.TransparentColor = System.Drawing.Color.Transparent;
      this.iconList.Images.SetKeyName(0, "Circle-green-on.gif");
      this.iconList.Images.SetKeyName(1, "Circle-red-on.gif");
      this.iconList.Images.SetKeyName(2, "Circle-green-off.gif");
      this.iconList.Images.SetKeyName(3, "Circle-red-off.gif");
      this.iconList.Images.SetKeyName(4, "Circle-pink-on.gif");
      this.iconList.Images.SetKeyName(5, "Circle-orange-off.gif");
      this.iconList.Images.SetKeyName(6, "Circle-orange-on.gif");
      this.iconList.Images.SetKeyName(7, "Circle-black-on.gif");
      // 
      // headerContextMenu
      // 
      this.headerContextMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.collapseAllItem,
            this.headerItem});
      // 
      // collapseAllItem
      // 
      this.collapseAllItem.AccessibleDescription = "Collapse All Categories";
      this.collapseAllItem.AccessibleName = "Collapse All Categories";
      this.collapseAllItem.Name = "Collapse All Categories";
      this.collapseAllItem.Tag = "radmenuitemtag.collapse_all";
      this.collapseAllItem.Text = "Collapse All Categories";
      this.collapseAllItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // headerItem
      // 
      this.headerItem.AccessibleDescription = "Expand All Categories";
      this.headerItem.AccessibleName = "Expand All Categories";
      this.headerItem.Name = "Expand All Categories";
      this.headerItem.Tag = "radmenuitemtag.expand_all";
      this.headerItem.Text = "Expand All Categories";
      this.headerItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
      // 
      // treeImageList
      // 
      AddBlankImages(this.treeImageList, 2);
      this.treeImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.treeImageList.Images.SetKeyName(0, "expand.png");
      this.treeImageList.Images.SetKeyName(1, "delete-blue.png");
      // 
      // levelTree1
      // 
      this.levelTree1.Controls.Add(this.levelHeaderPanel1);
      this.levelTree1.Location = new System.Drawing.Point(318, 240);
      this.levelTree1.Name = "levelTree1";
      this.levelTree1.Size = new System.Drawing.Size(290, 29);
      this.levelTree1.SpacingBetweenNodes = -1;
      this.levelTree1.TabIndex = 14;
      this.levelTree1.Text = "--Select--";
      this.levelTree1.Visible = false;
      // 
      // levelHeaderPanel1
      // 
      this.levelHeaderPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.levelHeaderPanel1.BackColor = System.Drawing.Color.AliceBlue;
      this.levelHeaderPanel1.Controls.Add(this.levelHeaderLabel1);
      this.levelHeaderPanel1.Controls.Add(this.levelCloseButton1);
      this.levelHeaderPanel1.Location = new System.Drawing.Point(1, 1);
      this.levelHeaderPanel1.Name = "levelHeaderPanel1";
      this.levelHeaderPanel1.Size = new System.Drawing.Size(288, 21);
      this.levelHeaderPanel1.TabIndex = 2;
      ((Telerik.WinControls.RadElement)(((Telerik.WinControls.Primitives.FillPrimitive)(this.levelHeaderPanel1.GetChildAt(0).GetChildAt(0))))).Visibility = Telerik.WinControls.ElementVisibility.Visible;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel1.GetChildAt(0).GetChildAt(1))).LeftColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel1.GetChildAt(0).GetChildAt(1))).TopColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel1.GetChildAt(0).GetChildAt(1))).RightColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel1.GetChildAt(0).GetChildAt(1))).BottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      // 
      // levelHeaderLabel1
      // 
      this.levelHeaderLabel1.AutoSize = true;
      this.levelHeaderLabel1.BackColor = System.Drawing.Color.AliceBlue;
      this.levelHeaderLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.levelHeaderLabel1.Location = new System.Drawing.Point(3, 4);
      this.levelHeaderLabel1.Name = "levelHeaderLabel1";
      this.levelHeaderLabel1.Size = new System.Drawing.Size(176, 13);
      this.levelHeaderLabel1.TabIndex = 0;
      this.levelHeaderLabel1.Text = "--Select--";
      // 
      // levelCloseButton1
      // 
      this.levelCloseButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.levelCloseButton1.Location = new System.Drawing.Point(227, 1);
      this.levelCloseButton1.Name = "levelCloseButton1";
      this.levelCloseButton1.Size = new System.Drawing.Size(60, 19);
      this.levelCloseButton1.TabIndex = 0;
      this.levelCloseButton1.Text = "Close";
      // 
      // levelTree2
      // 
      this.levelTree2.Controls.Add(this.levelHeaderPanel2);
      this.levelTree2.Location = new System.Drawing.Point(318, 267);
      this.levelTree2.Name = "levelTree2";
      this.levelTree2.Size = new System.Drawing.Size(290, 29);
      this.levelTree2.SpacingBetweenNodes = -1;
      this.levelTree2.TabIndex = 15;
      this.levelTree2.Text = "Select Multiple";
      this.levelTree2.Visible = false;
      // 
      // levelHeaderPanel2
      // 
      this.levelHeaderPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.levelHeaderPanel2.BackColor = System.Drawing.Color.AliceBlue;
      this.levelHeaderPanel2.Controls.Add(this.levelHeaderLabel2);
      this.levelHeaderPanel2.Controls.Add(this.levelCloseButton2);
      this.levelHeaderPanel2.Location = new System.Drawing.Point(1, 1);
      this.levelHeaderPanel2.Name = "levelHeaderPanel2";
      this.levelHeaderPanel2.Size = new System.Drawing.Size(288, 21);
      this.levelHeaderPanel2.TabIndex = 1;
      ((Telerik.WinControls.RadElement)(((Telerik.WinControls.Primitives.FillPrimitive)(this.levelHeaderPanel2.GetChildAt(0).GetChildAt(0))))).Visibility = Telerik.WinControls.ElementVisibility.Visible;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel2.GetChildAt(0).GetChildAt(1))).LeftColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel2.GetChildAt(0).GetChildAt(1))).TopColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel2.GetChildAt(0).GetChildAt(1))).RightColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel2.GetChildAt(0).GetChildAt(1))).BottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      // 
      // levelHeaderLabel2
      // 
      this.levelHeaderLabel2.AutoSize = true;
      this.levelHeaderLabel2.BackColor = System.Drawing.Color.AliceBlue;
      this.levelHeaderLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.levelHeaderLabel2.Location = new System.Drawing.Point(3, 4);
      this.levelHeaderLabel2.Name = "levelHeaderLabel2";
      this.levelHeaderLabel2.Size = new System.Drawing.Size(176, 13);
      this.levelHeaderLabel2.TabIndex = 0;
      this.levelHeaderLabel2.Text = "--Select--";
      // 
      // levelCloseButton2
      // 
      this.levelCloseButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.levelCloseButton2.Location = new System.Drawing.Point(227, 1);
      this.levelCloseButton2.Name = "levelCloseButton2";
      this.levelCloseButton2.Size = new System.Drawing.Size(60, 19);
      this.levelCloseButton2.TabIndex = 0;
      this.levelCloseButton2.Text = "Close";
      // 
      // levelTree3
      // 
      this.levelTree3.Controls.Add(this.levelHeaderPanel3);
      this.levelTree3.Location = new System.Drawing.Point(320, 301);
      this.levelTree3.Name = "levelTree3";
      this.levelTree3.Size = new System.Drawing.Size(290, 29);
      this.levelTree3.SpacingBetweenNodes = -1;
      this.levelTree3.TabIndex = 13;
      this.levelTree3.Text = "All Categories";
      this.levelTree3.Visible = false;
      // 
      // levelHeaderPanel3
      // 
      this.levelHeaderPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.levelHeaderPanel3.BackColor = System.Drawing.Color.AliceBlue;
      this.levelHeaderPanel3.Controls.Add(this.levelHeaderLabel3);
      this.levelHeaderPanel3.Controls.Add(this.levelCloseButton3);
      this.levelHeaderPanel3.Location = new System.Drawing.Point(1, 1);
      this.levelHeaderPanel3.Name = "levelHeaderPanel3";
      this.levelHeaderPanel3.Size = new System.Drawing.Size(288, 21);
      this.levelHeaderPanel3.TabIndex = 0;
      ((Telerik.WinControls.RadElement)(((Telerik.WinControls.Primitives.FillPrimitive)(this.levelHeaderPanel3.GetChildAt(0).GetChildAt(0))))).Visibility = Telerik.WinControls.ElementVisibility.Visible;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel3.GetChildAt(0).GetChildAt(1))).LeftColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel3.GetChildAt(0).GetChildAt(1))).TopColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel3.GetChildAt(0).GetChildAt(1))).RightColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel3.GetChildAt(0).GetChildAt(1))).BottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      // 
      // levelHeaderLabel3
      // 
      this.levelHeaderLabel3.AutoSize = true;
      this.levelHeaderLabel3.BackColor = System.Drawing.Color.AliceBlue;
      this.levelHeaderLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.levelHeaderLabel3.Location = new System.Drawing.Point(3, 4);
      this.levelHeaderLabel3.Name = "levelHeaderLabel3";
      this.levelHeaderLabel3.Size = new System.Drawing.Size(176, 13);
      this.levelHeaderLabel3.TabIndex = 0;
      this.levelHeaderLabel3.Text = "--Select--";
      // 
      // levelCloseButton3
      // 
      this.levelCloseButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.levelCloseButton3.Location = new System.Drawing.Point(227, 1);
      this.levelCloseButton3.Name = "levelCloseButton3";
      this.levelCloseButton3.Size = new System.Drawing.Size(60, 19);
      this.levelCloseButton3.TabIndex = 0;
      this.levelCloseButton3.Text = "Close";
      // 
      // levelTree4
      // 
      this.levelTree4.Controls.Add(this.levelHeaderPanel4);
      this.levelTree4.Location = new System.Drawing.Point(315, 144);
      this.levelTree4.Name = "levelTree4";
      this.levelTree4.Size = new System.Drawing.Size(290, 29);
      this.levelTree4.SpacingBetweenNodes = -1;
      this.levelTree4.TabIndex = 11;
      this.levelTree4.Text = "--Select--";
      this.levelTree4.Visible = false;
      // 
      // levelHeaderPanel4
      // 
      this.levelHeaderPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.levelHeaderPanel4.BackColor = System.Drawing.Color.AliceBlue;
      this.levelHeaderPanel4.Controls.Add(this.levelHeaderLabel4);
      this.levelHeaderPanel4.Controls.Add(this.levelCloseButton4);
      this.levelHeaderPanel4.Location = new System.Drawing.Point(1, 1);
      this.levelHeaderPanel4.Name = "levelHeaderPanel4";
      this.levelHeaderPanel4.Size = new System.Drawing.Size(288, 21);
      this.levelHeaderPanel4.TabIndex = 2;
      ((Telerik.WinControls.RadElement)(((Telerik.WinControls.Primitives.FillPrimitive)(this.levelHeaderPanel4.GetChildAt(0).GetChildAt(0))))).Visibility = Telerik.WinControls.ElementVisibility.Visible;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel4.GetChildAt(0).GetChildAt(1))).LeftColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel4.GetChildAt(0).GetChildAt(1))).TopColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel4.GetChildAt(0).GetChildAt(1))).RightColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel4.GetChildAt(0).GetChildAt(1))).BottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      // 
      // levelHeaderLabel4
      // 
      this.levelHeaderLabel4.AutoSize = true;
      this.levelHeaderLabel4.BackColor = System.Drawing.Color.AliceBlue;
      this.levelHeaderLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.levelHeaderLabel4.Location = new System.Drawing.Point(3, 4);
      this.levelHeaderLabel4.Name = "levelHeaderLabel4";
      this.levelHeaderLabel4.Size = new System.Drawing.Size(176, 13);
      this.levelHeaderLabel4.TabIndex = 0;
      this.levelHeaderLabel4.Text = "--Select--";
      // 
      // levelCloseButton4
      // 
      this.levelCloseButton4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.levelCloseButton4.Location = new System.Drawing.Point(227, 1);
      this.levelCloseButton4.Name = "levelCloseButton4";
      this.levelCloseButton4.Size = new System.Drawing.Size(60, 19);
      this.levelCloseButton4.TabIndex = 0;
      this.levelCloseButton4.Text = "Close";
      // 
      // levelTree5
      // 
      this.levelTree5.Controls.Add(this.levelHeaderPanel5);
      this.levelTree5.Location = new System.Drawing.Point(315, 171);
      this.levelTree5.Name = "levelTree5";
      this.levelTree5.Size = new System.Drawing.Size(290, 29);
      this.levelTree5.SpacingBetweenNodes = -1;
      this.levelTree5.TabIndex = 12;
      this.levelTree5.Text = "Select Multiple";
      this.levelTree5.Visible = false;
      // 
      // levelHeaderPanel5
      // 
      this.levelHeaderPanel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.levelHeaderPanel5.BackColor = System.Drawing.Color.AliceBlue;
      this.levelHeaderPanel5.Controls.Add(this.levelHeaderLabel5);
      this.levelHeaderPanel5.Controls.Add(this.levelCloseButton5);
      this.levelHeaderPanel5.Location = new System.Drawing.Point(1, 1);
      this.levelHeaderPanel5.Name = "levelHeaderPanel5";
      this.levelHeaderPanel5.Size = new System.Drawing.Size(288, 21);
      this.levelHeaderPanel5.TabIndex = 1;
      ((Telerik.WinControls.RadElement)(((Telerik.WinControls.Primitives.FillPrimitive)(this.levelHeaderPanel5.GetChildAt(0).GetChildAt(0))))).Visibility = Telerik.WinControls.ElementVisibility.Visible;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel5.GetChildAt(0).GetChildAt(1))).LeftColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel5.GetChildAt(0).GetChildAt(1))).TopColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel5.GetChildAt(0).GetChildAt(1))).RightColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel5.GetChildAt(0).GetChildAt(1))).BottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      // 
      // levelHeaderLabel5
      // 
      this.levelHeaderLabel5.AutoSize = true;
      this.levelHeaderLabel5.BackColor = System.Drawing.Color.AliceBlue;
      this.levelHeaderLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.levelHeaderLabel5.Location = new System.Drawing.Point(3, 4);
      this.levelHeaderLabel5.Name = "levelHeaderLabel5";
      this.levelHeaderLabel5.Size = new System.Drawing.Size(176, 13);
      this.levelHeaderLabel5.TabIndex = 0;
      this.levelHeaderLabel5.Text = "--Select--";
      // 
      // levelCloseButton5
      // 
      this.levelCloseButton5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.levelCloseButton5.Location = new System.Drawing.Point(227, 1);
      this.levelCloseButton5.Name = "levelCloseButton5";
      this.levelCloseButton5.Size = new System.Drawing.Size(60, 19);
      this.levelCloseButton5.TabIndex = 0;
      this.levelCloseButton5.Text = "Close";
      // 
      // levelTree6
      // 
      this.levelTree6.Controls.Add(this.levelHeaderPanel6);
      this.levelTree6.Location = new System.Drawing.Point(317, 205);
      this.levelTree6.Name = "levelTree6";
      this.levelTree6.Size = new System.Drawing.Size(290, 29);
      this.levelTree6.SpacingBetweenNodes = -1;
      this.levelTree6.TabIndex = 10;
      this.levelTree6.Text = "All Categories";
      this.levelTree6.Visible = false;
      // 
      // levelHeaderPanel6
      // 
      this.levelHeaderPanel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.levelHeaderPanel6.BackColor = System.Drawing.Color.AliceBlue;
      this.levelHeaderPanel6.Controls.Add(this.levelHeaderLabel6);
      this.levelHeaderPanel6.Controls.Add(this.levelCloseButton6);
      this.levelHeaderPanel6.Location = new System.Drawing.Point(1, 1);
      this.levelHeaderPanel6.Name = "levelHeaderPanel6";
      this.levelHeaderPanel6.Size = new System.Drawing.Size(288, 21);
      this.levelHeaderPanel6.TabIndex = 0;
      ((Telerik.WinControls.RadElement)(((Telerik.WinControls.Primitives.FillPrimitive)(this.levelHeaderPanel6.GetChildAt(0).GetChildAt(0))))).Visibility = Telerik.WinControls.ElementVisibility.Visible;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel6.GetChildAt(0).GetChildAt(1))).LeftColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel6.GetChildAt(0).GetChildAt(1))).TopColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel6.GetChildAt(0).GetChildAt(1))).RightColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.levelHeaderPanel6.GetChildAt(0).GetChildAt(1))).BottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      // 
      // levelHeaderLabel6
      // 
      this.levelHeaderLabel6.AutoSize = true;
      this.levelHeaderLabel6.BackColor = System.Drawing.Color.AliceBlue;
      this.levelHeaderLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.levelHeaderLabel6.Location = new System.Drawing.Point(3, 4);
      this.levelHeaderLabel6.Name = "levelHeaderLabel6";
      this.levelHeaderLabel6.Size = new System.Drawing.Size(176, 13);
      this.levelHeaderLabel6.TabIndex = 0;
      this.levelHeaderLabel6.Text = "--Select--";
      // 
      // levelCloseButton6
      // 
      this.levelCloseButton6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.levelCloseButton6.Location = new System.Drawing.Point(227, 1);
      this.levelCloseButton6.Name = "levelCloseButton6";
      this.levelCloseButton6.Size = new System.Drawing.Size(60, 19);
      this.levelCloseButton6.TabIndex = 0;
      this.levelCloseButton6.Text = "Close";
      // 
      // choicePanel
      // 
      this.choicePanel.BackColor = System.Drawing.Color.AliceBlue;
      this.choicePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.choicePanel.ForeColor = System.Drawing.Color.Black;
      this.choicePanel.Location = new System.Drawing.Point(630, 146);
      this.choicePanel.Name = "choicePanel";
      this.choicePanel.Size = new System.Drawing.Size(200, 100);
      this.choicePanel.TabIndex = 17;
      this.choicePanel.Visible = false;
      this.choicePanel.Leave += new System.EventHandler(delegate(object sender, System.EventArgs args) {
        this.choicePanel.Visible = false;
      });
      // 
      // valuePanel
      // 
      this.valuePanel.Controls.Add(this.overwriteCheck);
      this.valuePanel.Controls.Add(this.skipInvalidCheck);
      this.valuePanel.Controls.Add(this.valueCloseButton);
      this.valuePanel.Controls.Add(this.valueOkButton);
      this.valuePanel.Location = new System.Drawing.Point(630, 250);
      this.valuePanel.Name = "valuePanel";
      this.valuePanel.Size = new System.Drawing.Size(200, 78);
      this.valuePanel.TabIndex = 16;
      this.valuePanel.Visible = false;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.valuePanel.GetChildAt(0).GetChildAt(1))).Width = 2F;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.valuePanel.GetChildAt(0).GetChildAt(1))).LeftWidth = 2F;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.valuePanel.GetChildAt(0).GetChildAt(1))).TopWidth = 2F;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.valuePanel.GetChildAt(0).GetChildAt(1))).RightWidth = 2F;
      ((Telerik.WinControls.Primitives.BorderPrimitive)(this.valuePanel.GetChildAt(0).GetChildAt(1))).BottomWidth = 2F;
      // 
      // overwriteCheck
      // 
      this.overwriteCheck.AutoSize = true;
      this.overwriteCheck.Checked = true;
      this.overwriteCheck.CheckState = System.Windows.Forms.CheckState.Checked;
      this.overwriteCheck.Location = new System.Drawing.Point(13, 33);
      this.overwriteCheck.Name = "overwriteCheck";
      this.overwriteCheck.Size = new System.Drawing.Size(145, 17);
      this.overwriteCheck.TabIndex = 4;
      this.overwriteCheck.Text = "Create new column";
      this.overwriteCheck.UseVisualStyleBackColor = true;
      // 
      // skipInvalidCheck
      // 
      this.skipInvalidCheck.AutoSize = true;
      this.skipInvalidCheck.Location = new System.Drawing.Point(14, 7);
      this.skipInvalidCheck.Name = "skipInvalidCheck";
      this.skipInvalidCheck.Size = new System.Drawing.Size(152, 17);
      this.skipInvalidCheck.TabIndex = 3;
      this.skipInvalidCheck.Text = "Display DataCell label";
      this.skipInvalidCheck.UseVisualStyleBackColor = true;
      // 
      // valueCloseButton
      // 
      this.valueCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.valueCloseButton.Location = new System.Drawing.Point(147, 55);
      this.valueCloseButton.Name = "valueCloseButton";
      this.valueCloseButton.Size = new System.Drawing.Size(49, 19);
      this.valueCloseButton.TabIndex = 2;
      this.valueCloseButton.Text = "Close";
      this.valueCloseButton.Click += new System.EventHandler(delegate(object sender, System.EventArgs args) {
        this.targetColumnIndex = -1;
        this.valuePanel.Visible = false;
      });
      // 
      // valueOkButton
      // 
      this.valueOkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.valueOkButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.valueOkButton.Location = new System.Drawing.Point(95, 55);
      this.valueOkButton.Name = "valueOkButton";
      this.valueOkButton.Size = new System.Drawing.Size(49, 19);
      this.valueOkButton.TabIndex = 1;
      this.valueOkButton.Text = "Ok";
      this.valueOkButton.Click += new System.EventHandler(this.CommitValueFromPanel);
      // 
      // ColumnEditorForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(250)))), ((int)(((byte)(224)))));
      this.ClientSize = new System.Drawing.Size(925, 475);
      this.Controls.Add(this.choicePanel);
      this.Controls.Add(this.valuePanel);
      this.Controls.Add(this.levelTree1);
      this.Controls.Add(this.levelTree2);
      this.Controls.Add(this.levelTree3);
      this.Controls.Add(this.levelTree4);
      this.Controls.Add(this.levelTree5);
      this.Controls.Add(this.levelTree6);
      this.Controls.Add(this.gridHostPanel);
      this.Controls.Add(this.bottomPanel);
      this.Controls.Add(this.gridPanel);
      this.Icon = System.Drawing.SystemIcons.Application;
      this.Name = "ColumnEditorForm";
      this.RootElement.ApplyShapeToControl = true;
      this.ShowInTaskbar = false;
      this.Text = "AlsaVel - ";
      this.ThemeName = "MaterialBlueGrey";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(delegate(object sender, System.Windows.Forms.FormClosingEventArgs args) {
        this.ApplyPendingUpdates();
        args.Cancel = true;
        this.Hide();
      });
      ((System.ComponentModel.ISupportInitialize)(this.gridPanel)).EndInit();
      this.gridPanel.ResumeLayout(false);
      this.gridPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pickerPanel)).EndInit();
      this.pickerPanel.ResumeLayout(false);
      this.pickerPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.schemaRefDropDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.balanceTypeDropDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.periodTypeDropDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.closeEditButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.removeMemberButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.addMemberButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.memberLabelDropDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.sourceDropDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.archetypeDropDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.defaultLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.titleLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.loadDefaultLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.applyButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridHostPanel)).EndInit();
      this.gridHostPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.DataGrid.MasterTemplate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.DataGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.childTemplate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
      this.bottomPanel.ResumeLayout(false);
      this.bottomPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.deleteTemplateButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.addColumnButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.narrowColumnsButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.widthButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.okButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.orderButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.resetWidthsButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.loadTemplateButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.formatItem.ComboBoxElement)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.precisionItem.ComboBoxElement)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelTree1)).EndInit();
      this.levelTree1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.levelHeaderPanel1)).EndInit();
      this.levelHeaderPanel1.ResumeLayout(false);
      this.levelHeaderPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelCloseButton1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelTree2)).EndInit();
      this.levelTree2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.levelHeaderPanel2)).EndInit();
      this.levelHeaderPanel2.ResumeLayout(false);
      this.levelHeaderPanel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelCloseButton2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelTree3)).EndInit();
      this.levelTree3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.levelHeaderPanel3)).EndInit();
      this.levelHeaderPanel3.ResumeLayout(false);
      this.levelHeaderPanel3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelCloseButton3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelTree4)).EndInit();
      this.levelTree4.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.levelHeaderPanel4)).EndInit();
      this.levelHeaderPanel4.ResumeLayout(false);
      this.levelHeaderPanel4.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelCloseButton4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelTree5)).EndInit();
      this.levelTree5.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.levelHeaderPanel5)).EndInit();
      this.levelHeaderPanel5.ResumeLayout(false);
      this.levelHeaderPanel5.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelCloseButton5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelTree6)).EndInit();
      this.levelTree6.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.levelHeaderPanel6)).EndInit();
      this.levelHeaderPanel6.ResumeLayout(false);
      this.levelHeaderPanel6.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.levelCloseButton6)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.valuePanel)).EndInit();
      this.valuePanel.ResumeLayout(false);
      this.valuePanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.valueCloseButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.valueOkButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }
}
