/*
 * A Telerik dialog lists rows with Code, Title and IsActive columns, loaded by running a stored
 * procedure with the text of the chosen drop-down entry. On OK, the grid rows are split by their
 * IsActive check into two quoted, comma-separated code lists. Each non-empty list is passed to
 * Helpers.SendTaggedCommand with the same target and key column, and then the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;


public sealed class ExportDialog : Telerik.WinControls.UI.RadForm
{
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadGridView dtTaxanomy;
    private Telerik.WinControls.UI.RadButton cmdOk;
    private Telerik.WinControls.UI.RadButton cmdCancel;
    private Telerik.WinControls.UI.RadDropDownList cboTaxType;
    private Telerik.WinControls.UI.RadLabel lblTaxType;
    private Telerik.WinControls.UI.RadPanel pnlBottom;
    private Telerik.WinControls.UI.RadPanel pnlDataGrid;
    private Telerik.WinControls.UI.RadPanel pnlTop;

    public ExportDialog()
    {
        InitializeComponent();
        // This must run after InitializeComponent, which turns sorting off on the master template;
        // if it were set earlier, the designer settings would overwrite it.
        dtTaxanomy.EnableSorting = true;
    }

    private void cboTaxType_Load(object sender, System.EventArgs e)
    {
        // Setting index 0 raises SelectedIndexChanged, whose handler queries and binds the grid,
        // so the grid is filled when the dialog opens rather than waiting for the user to pick an
        // entry.
        cboTaxType.SelectedIndex = 0;
    }

    private void cmdOk_Click(object sender, System.EventArgs e)
    {
        string sResult = string.Empty, sActive = string.Empty, sRemove = string.Empty;
        string sTarget = StringTable.Get(2103660548);
        string sKeyColumn = "Code";

        // For example, codes A (active), B (inactive) and C (active) give sActive "'A','C'," and
        // sRemove "'B',", before the trailing commas are trimmed.
        for (int i = 0, loopTo = dtTaxanomy.Rows.Count; i < loopTo; i++)
        {
            if (ValueConverter.cmnBool(dtTaxanomy.Rows[i].Cells["IsActive"].Value))
            {
                sActive = sActive + QuoteCode(dtTaxanomy.Rows[i].Cells["Code"].Value) + ",";
            }
            else
            {
                sRemove = sRemove + QuoteCode(dtTaxanomy.Rows[i].Cells["Code"].Value) + ",";
            }
        }
        sActive = sActive.Trim(',');
        sRemove = sRemove.Trim(',');
        // Each list is sent only when at least one row falls in it; with an empty grid, nothing is
        // sent and the dialog just closes.
        if (sActive != string.Empty)
        {
            sResult = StringTable.Get(2103624105);
            Helpers.SendTaggedCommand(sResult, sActive, sTarget, sKeyColumn, StringTable.Get(2103695637));
        }
        if (sRemove != string.Empty)
        {
            sResult = StringTable.Get(2103587081);
            Helpers.SendTaggedCommand(sResult, sRemove, sTarget, sKeyColumn, StringTable.Get(2103695637));
        }
        this.Close();

    }

    /// <summary>
    /// Embedded single quotes are doubled, so O'Neil becomes 'O''Neil'.
    /// </summary>
    private static string QuoteCode(object value)
    {
        return "'" + ValueConverter.cmnStr(value).Replace("'", "''") + "'";
    }

    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
        this.Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {

        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new GridViewCheckBoxColumn();
        Telerik.WinControls.UI.RadListDataItem radListDataItem1 = new RadListDataItem();
        Telerik.WinControls.UI.RadListDataItem radListDataItem2 = new RadListDataItem();
        this.dtTaxanomy = new RadGridView();
        this.cmdOk = new RadButton();
        this.cmdCancel = new RadButton();
        this.cboTaxType = new RadDropDownList();
        this.lblTaxType = new RadLabel();
        this.pnlBottom = new RadPanel();
        this.pnlDataGrid = new RadPanel();
        this.pnlTop = new RadPanel();
        ((System.ComponentModel.ISupportInitialize)this.dtTaxanomy).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.dtTaxanomy.MasterTemplate).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.cmdOk).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.cmdCancel).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.cboTaxType).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.lblTaxType).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.pnlBottom).BeginInit();
        this.pnlBottom.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.pnlDataGrid).BeginInit();
        this.pnlDataGrid.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.pnlTop).BeginInit();
        this.pnlTop.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        this.SuspendLayout();
        // 
        // dtTaxanomy
        // 
        this.dtTaxanomy.AllowDrop = true;
        this.dtTaxanomy.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(Convert.ToByte(191)), Convert.ToInt32(Convert.ToByte(219)), Convert.ToInt32(Convert.ToByte(255)));
        this.dtTaxanomy.Cursor = System.Windows.Forms.Cursors.Default;
        this.dtTaxanomy.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dtTaxanomy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
        this.dtTaxanomy.ForeColor = System.Drawing.Color.Black;
        this.dtTaxanomy.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.dtTaxanomy.Location = new System.Drawing.Point(0, 0);
        // 
        // 
        // 
        this.dtTaxanomy.MasterTemplate.AllowAddNewRow = false;
        this.dtTaxanomy.MasterTemplate.AllowCellContextMenu = false;
        this.dtTaxanomy.MasterTemplate.AllowColumnHeaderContextMenu = false;
        this.dtTaxanomy.MasterTemplate.AllowColumnReorder = false;
        this.dtTaxanomy.MasterTemplate.AllowColumnResize = false;
        this.dtTaxanomy.MasterTemplate.AllowDeleteRow = false;
        this.dtTaxanomy.MasterTemplate.AllowDragToGroup = false;
        this.dtTaxanomy.MasterTemplate.AllowRowReorder = true;
        this.dtTaxanomy.MasterTemplate.AllowRowResize = false;
        this.dtTaxanomy.MasterTemplate.AutoGenerateColumns = false;
        this.dtTaxanomy.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
        gridViewTextBoxColumn1.EnableExpressionEditor = false;
        gridViewTextBoxColumn1.FieldName = "Code";
        gridViewTextBoxColumn1.HeaderText = "کد";
        gridViewTextBoxColumn1.Name = "Code";
        gridViewTextBoxColumn1.Width = 84;
        gridViewTextBoxColumn2.AllowGroup = false;
        gridViewTextBoxColumn2.EnableExpressionEditor = false;
        gridViewTextBoxColumn2.FieldName = "Title";
        gridViewTextBoxColumn2.FormatString = "";
        gridViewTextBoxColumn2.HeaderText = "عنوان";
        gridViewTextBoxColumn2.Name = "Title";
        gridViewTextBoxColumn2.ReadOnly = true;
        gridViewTextBoxColumn2.Width = 261;
        gridViewCheckBoxColumn1.AllowGroup = false;
        gridViewCheckBoxColumn1.EnableExpressionEditor = false;
        gridViewCheckBoxColumn1.FieldName = "IsActive";
        gridViewCheckBoxColumn1.HeaderText = "فعال";
        gridViewCheckBoxColumn1.MaxWidth = 70;
        gridViewCheckBoxColumn1.MinWidth = 70;
        gridViewCheckBoxColumn1.Name = "IsActive";
        gridViewCheckBoxColumn1.Width = 70;
        this.dtTaxanomy.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
    gridViewTextBoxColumn1,
    gridViewTextBoxColumn2,
    gridViewCheckBoxColumn1});
        this.dtTaxanomy.MasterTemplate.EnableFiltering = true;
        this.dtTaxanomy.MasterTemplate.EnableGrouping = false;
        this.dtTaxanomy.MasterTemplate.EnableSorting = false;
        this.dtTaxanomy.MasterTemplate.ShowRowHeaderColumn = false;
        this.dtTaxanomy.Name = "dtTaxanomy";
        this.dtTaxanomy.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.dtTaxanomy.RootElement.ForeColor = System.Drawing.Color.Black;
        this.dtTaxanomy.ShowItemToolTips = false;
        this.dtTaxanomy.Size = new System.Drawing.Size(414, 320);
        this.dtTaxanomy.TabIndex = 0;
        this.dtTaxanomy.Text = "radGridView1";

        this.cmdOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.cmdOk.Location = new System.Drawing.Point(300, 3);
        this.cmdOk.Name = "cmdOk";
        this.cmdOk.Size = new System.Drawing.Size(52, 24);
        this.cmdOk.TabIndex = 1;
        this.cmdOk.Text = "تائید";
        this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
        // 
        // cmdCancel
        // 
        this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.cmdCancel.DialogResult = DialogResult.Cancel;
        this.cmdCancel.Location = new System.Drawing.Point(357, 3);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new System.Drawing.Size(52, 24);
        this.cmdCancel.TabIndex = 2;
        this.cmdCancel.Text = "انصراف";
        this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
        // 
        // cboTaxType
        // 
        this.cboTaxType.DropDownAnimationEnabled = true;
        this.cboTaxType.DropDownStyle = RadDropDownStyle.DropDownList;
        radListDataItem1.Text = "بروز رسانی شده";
        radListDataItem1.TextWrap = true;
        radListDataItem2.Text = "موجود";
        radListDataItem2.TextWrap = true;
        this.cboTaxType.Items.Add(radListDataItem1);
        this.cboTaxType.Items.Add(radListDataItem2);
        this.cboTaxType.Location = new System.Drawing.Point(73, 7);
        this.cboTaxType.Name = "cboTaxType";
        this.cboTaxType.ShowImageInEditorArea = true;
        this.cboTaxType.Size = new System.Drawing.Size(148, 20);
        this.cboTaxType.TabIndex = 3;
        this.cboTaxType.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(delegate (object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            string SelectedTaxType = ValueConverter.cmnStr(cboTaxType.SelectedItem.Text);
            IDatabase cEntityDAL = ProviderFactory.CreateProvider();
            string InputQueryStr = "EXEC dbo.uspGetTaxanomyByStatus @Status = " + ValueConverter.cmnCorrectDBValue((SelectedTaxType)) + "";
            DataTable TaxanomyData = cEntityDAL.QueryTable((InputQueryStr));
            dtTaxanomy.DataSource = TaxanomyData;
        }
);
        Telerik.WinControls.UI.RadDropDownListElement child = (Telerik.WinControls.UI.RadDropDownListElement)this.cboTaxType.GetChildAt(0);
        ((Telerik.WinControls.UI.RadDropDownListElement)child).DropDownStyle = RadDropDownStyle.DropDownList;
        child.CanFocus = false;
        // 
        // lblTaxType
        // 
        this.lblTaxType.Location = new System.Drawing.Point(3, 7);
        this.lblTaxType.Name = "lblTaxType";
        this.lblTaxType.Size = new System.Drawing.Size(54, 18);
        this.lblTaxType.TabIndex = 4;
        this.lblTaxType.Text = "نوع طبقه بندی";
        // 
        // pnlBottom
        // 
        this.pnlBottom.Controls.Add(this.cmdOk);
        this.pnlBottom.Controls.Add(this.cmdCancel);
        this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pnlBottom.Location = new System.Drawing.Point(0, 354);
        this.pnlBottom.Name = "pnlBottom";
        this.pnlBottom.Size = new System.Drawing.Size(414, 30);
        this.pnlBottom.TabIndex = 5;
        // 
        // pnlDataGrid
        // 
        this.pnlDataGrid.Controls.Add(this.dtTaxanomy);
        this.pnlDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlDataGrid.Location = new System.Drawing.Point(0, 34);
        this.pnlDataGrid.Name = "pnlDataGrid";
        this.pnlDataGrid.Size = new System.Drawing.Size(414, 320);
        this.pnlDataGrid.TabIndex = 6;
        // 
        // pnlTop
        // 
        this.pnlTop.Controls.Add(this.lblTaxType);
        this.pnlTop.Controls.Add(this.cboTaxType);
        this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
        this.pnlTop.Location = new System.Drawing.Point(0, 0);
        this.pnlTop.Name = "pnlTop";
        this.pnlTop.Size = new System.Drawing.Size(414, 34);
        this.pnlTop.TabIndex = 7;

        this.AcceptButton = this.cmdOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cmdCancel;
        this.ClientSize = new System.Drawing.Size(414, 384);
        this.Controls.Add(this.pnlDataGrid);
        this.Controls.Add(this.pnlTop);
        this.Controls.Add(this.pnlBottom);
        this.Margin = new System.Windows.Forms.Padding(2);
        this.MinimizeBox = false;
        this.Name = "frmUpdateProcess";
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "مشاهده طبقه بندی های ترجمه شده";
        this.Load += cboTaxType_Load;
        ((System.ComponentModel.ISupportInitialize)this.dtTaxanomy.MasterTemplate).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.dtTaxanomy).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.cmdOk).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.cmdCancel).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.cboTaxType).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.lblTaxType).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.pnlBottom).EndInit();
        this.pnlBottom.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this.pnlDataGrid).EndInit();
        this.pnlDataGrid.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this.pnlTop).EndInit();
        this.pnlTop.ResumeLayout(false);
        this.pnlTop.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        this.ResumeLayout(false);
    }
}
