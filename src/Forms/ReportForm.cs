/*
 * Shows a grid of rows from a database query in which each row can be ticked, and reports the
 * choices through Helpers.SendTaggedCommand. The Load handler binds the query result to the grid.
 * OK collects the key value of every ticked row into one comma-trimmed list and every unticked row
 * into another, sends a separate command for each non-empty list, and closes. Cancel and Escape
 * only close the form.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls;

public sealed class ReportForm : RadForm {
    private System.ComponentModel.IContainer components = null;
    private Telerik.WinControls.UI.RadButton okButton;
    private Telerik.WinControls.UI.RadButton cancelButton;
    private Telerik.WinControls.UI.RadPanel buttonPanel;
    private Telerik.WinControls.UI.RadPanel mainPanel;
    private Telerik.WinControls.UI.RadGridView mappingGrid;
    private Telerik.WinControls.UI.RadButton helpButton;

    public ReportForm() {
        InitializeComponent();
    }
    private void ReportForm_Load(object sender, EventArgs e) {
        IDatabase database = ProviderFactory.CreateProvider();
        string query = StringTable.GetMessage(2103697139);
        DataTable table = database.QueryTable(query);
        // AutoGenerateColumns is off, so the grid displays only the three designer columns, bound
        // by FieldName.
        this.mappingGrid.DataSource = table;
    }
    private void cancelButton_Click(object sender, EventArgs e) {
        this.Close();
    }
    private void okButton_Click(object sender, EventArgs e) {
        string command = string.Empty;
        string selectedCodes = string.Empty;
        string unselectedCodes = string.Empty;
        string tableName = StringTable.GetMessage(2103695661);
        string keyColumn = StringTable.GetMessage(2103695617);
        // The check cell and the key cell are looked up by StringTable names, which must equal the
        // Name of a grid column; the key lookup uses the same message id as keyColumn.
        for (int row = 0; row < this.mappingGrid.Rows.Count; row++) {
            if (ValueConverter.ToBoolean(this.mappingGrid.Rows[row].Cells[StringTable.GetMessage(2103689818)].Value)) {
                selectedCodes = selectedCodes + ValueConverter.ToStr(this.mappingGrid.Rows[row].Cells[StringTable.GetMessage(2103695617)].Value) + StringTable.GetMessage(2103603319);
            } else {
                unselectedCodes = unselectedCodes + ValueConverter.ToStr(this.mappingGrid.Rows[row].Cells[StringTable.GetMessage(2103695617)].Value) + StringTable.GetMessage(2103603319);
            }
        }
        // Trim strips commas at both ends of each joined list. A list that received no rows stays
        // empty, and its command is skipped below.
        selectedCodes = selectedCodes.Trim(',');
        unselectedCodes = unselectedCodes.Trim(',');
        command = StringTable.GetMessage(2103624105);
        if (selectedCodes != string.Empty) {
            // Both calls share tableName, keyColumn and the last argument; only the command string
            // and the code list differ.
            Helpers.SendTaggedCommand(command, selectedCodes, tableName, keyColumn, StringTable.GetMessage(2103695637));
        }
        if (unselectedCodes != string.Empty) {
            command = StringTable.GetMessage(2103587081);
            Helpers.SendTaggedCommand(command, unselectedCodes, tableName, keyColumn, StringTable.GetMessage(2103695637));
        }
        this.Close();
    }
    private void helpButton_ScreenTipNeeded(object sender, Telerik.WinControls.ScreenTipNeededEventArgs e) {
        e.Delay = 100;
        Telerik.WinControls.UI.RadOffice2007ScreenTipElement screenTip = new Telerik.WinControls.UI.RadOffice2007ScreenTipElement();
        screenTip.CaptionLabel.Margin = new System.Windows.Forms.Padding(3);
        screenTip.MainTextLabel.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        screenTip.MainTextLabel.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
        screenTip.MainTextLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
        string caption = StringTable.GetMessage(2103695644);
        screenTip.CaptionLabel.Text = caption;
        // The main text is empty, so the tip shows only the caption.
        screenTip.MainTextLabel.Text = string.Empty;
        screenTip.EnableCustomSize = false;
        e.Item.ScreenTip = screenTip;
    }
    protected override void Dispose(bool disposing) {
        if ((disposing && (this.components != null))) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        Telerik.WinControls.UI.GridViewTextBoxColumn customSource = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewCheckBoxColumn selectedImage = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn textGen = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        this.okButton = new Telerik.WinControls.UI.RadButton();
        this.cancelButton = new Telerik.WinControls.UI.RadButton();
        this.buttonPanel = new Telerik.WinControls.UI.RadPanel();
        this.mainPanel = new Telerik.WinControls.UI.RadPanel();
        this.mappingGrid = new Telerik.WinControls.UI.RadGridView();
        this.helpButton = new Telerik.WinControls.UI.RadButton();
        ((System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).BeginInit();
        this.buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mainPanel)).BeginInit();
        this.mainPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mappingGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.mappingGrid.MasterTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.helpButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // okButton
        // 
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.Location = new System.Drawing.Point(195, 2);
        this.okButton.Name = "JButtonOK";
        this.okButton.Size = new System.Drawing.Size(52, 24);
        this.okButton.TabIndex = 0;
        this.okButton.Text = "OK";
        this.okButton.ThemeName = "Office2010Blue";
        this.okButton.Click += new System.EventHandler(this.okButton_Click);
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(253, 2);
        this.cancelButton.Name = "myCancel";
        this.cancelButton.Size = new System.Drawing.Size(52, 24);
        this.cancelButton.TabIndex = 1;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.ThemeName = "Office2010Blue";
        this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
        // 
        // buttonPanel
        // 
        this.buttonPanel.Controls.Add(this.helpButton);
        this.buttonPanel.Controls.Add(this.okButton);
        this.buttonPanel.Controls.Add(this.cancelButton);
        this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.buttonPanel.Location = new System.Drawing.Point(0, 258);
        this.buttonPanel.Name = "panelButton";
        this.buttonPanel.Size = new System.Drawing.Size(310, 29);
        this.buttonPanel.TabIndex = 0;
        // 
        // mainPanel
        // 
        this.mainPanel.Controls.Add(this.mappingGrid);
        this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainPanel.Location = new System.Drawing.Point(0, 0);
        this.mainPanel.Name = "panelMain";
        this.mainPanel.Size = new System.Drawing.Size(310, 258);
        this.mainPanel.TabIndex = 6;
        // 
        // mappingGrid
        // 
        this.mappingGrid.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.mappingGrid.Cursor = System.Windows.Forms.Cursors.Default;
        this.mappingGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mappingGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        this.mappingGrid.ForeColor = System.Drawing.Color.Black;
        this.mappingGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.mappingGrid.Location = new System.Drawing.Point(0, 0);
        // 
        // mappingGrid
        // 
        customSource.AllowFiltering = false;
        customSource.AllowGroup = false;
        customSource.AllowResize = false;
        customSource.EnableExpressionEditor = false;
        customSource.FieldName = "DisplayName";
        customSource.HeaderText = "Item";
        customSource.Name = "Item";
        customSource.ReadOnly = true;
        customSource.Width = 250;
        selectedImage.AllowGroup = false;
        selectedImage.AllowResize = false;
        selectedImage.AllowSort = false;
        selectedImage.EnableExpressionEditor = false;
        selectedImage.FieldName = "Selected";
        selectedImage.HeaderText = "Selected";
        selectedImage.MaxWidth = 60;
        selectedImage.MinWidth = 60;
        selectedImage.Name = "Selected";
        selectedImage.Width = 60;
        textGen.EnableExpressionEditor = false;
        textGen.FieldName = "PatternCode";
        textGen.HeaderText = "PatternCode";
        textGen.IsVisible = false;
        textGen.Name = "FormCode";
        this.mappingGrid.MasterTemplate.AllowAddNewRow = false;
        this.mappingGrid.MasterTemplate.AllowCellContextMenu = false;
        this.mappingGrid.MasterTemplate.AllowColumnHeaderContextMenu = false;
        this.mappingGrid.MasterTemplate.AllowColumnReorder = false;
        this.mappingGrid.MasterTemplate.AllowColumnResize = false;
        this.mappingGrid.MasterTemplate.AllowDeleteRow = false;
        this.mappingGrid.MasterTemplate.AllowDragToGroup = false;
        this.mappingGrid.MasterTemplate.AllowRowResize = false;
        this.mappingGrid.MasterTemplate.AutoGenerateColumns = false;
        this.mappingGrid.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
        this.mappingGrid.MasterTemplate.Columns.Add(customSource);
        this.mappingGrid.MasterTemplate.Columns.Add(selectedImage);
        this.mappingGrid.MasterTemplate.Columns.Add(textGen);
        this.mappingGrid.MasterTemplate.EnableGrouping = false;
        this.mappingGrid.MasterTemplate.ShowRowHeaderColumn = false;
        this.mappingGrid.Name = "UI_TableMapping";
        this.mappingGrid.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.mappingGrid.RootElement.ForeColor = System.Drawing.Color.Black;
        this.mappingGrid.Size = new System.Drawing.Size(310, 258);
        this.mappingGrid.TabIndex = 1;
        this.mappingGrid.Text = "TableMapping";
        this.mappingGrid.ThemeName = "Office2010Blue";
        // 
        // helpButton
        // 
        this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.helpButton.Font = new System.Drawing.Font("Wingdings", 10F, System.Drawing.FontStyle.Bold);
        this.helpButton.Location = new System.Drawing.Point(4, 5);
        this.helpButton.Name = "UI_btHelp2";
        this.helpButton.Size = new System.Drawing.Size(24, 20);
        this.helpButton.TabIndex = 18;
        this.helpButton.Text = ";";
        this.helpButton.ScreenTipNeeded += new Telerik.WinControls.ScreenTipNeededEventHandler(this.helpButton_ScreenTipNeeded);
        // 
        // tableMapping
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(310, 287);
        this.Controls.Add(this.mainPanel);
        this.Controls.Add(this.buttonPanel);
        this.MinimizeBox = false;
        this.Name = "TableMapping";
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "TableMapping";
        this.ThemeName = "Office2010Blue";
        this.Load += new System.EventHandler(this.ReportForm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.okButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).EndInit();
        this.buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.mainPanel)).EndInit();
        this.mainPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.mappingGrid.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.mappingGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.helpButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
    }
}
