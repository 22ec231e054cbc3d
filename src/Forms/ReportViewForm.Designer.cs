using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The statements or schedule workbook of the editor: the spread sheet above, the save and close buttons below,
// a zoom slider over the sheet's corner.
public sealed partial class ReportViewForm : Telerik.WinControls.UI.RadForm
{
    // Normal is the statements view under the name the editor opens it with.
    public enum ViewMode
    {
        Default,
        Statements,
        Schedule,
        Normal = Statements
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.mainPanel = new RadPanel();
        this.spread = new FarPoint.Win.Spread.FpSpread();
        this.sheetView1 = new FarPoint.Win.Spread.SheetView();
        this.zoomButton = new RadButton();
        this.zoomTrackBar = new RadTrackBar();
        this.bottomPanel = new RadPanel();
        this.radLabel1 = new RadLabel();
        this.radLabel2 = new RadLabel();
        this.saveButton = new RadButton();
        this.closeButton = new RadButton();
        this.imageList = new ImageList(this.components);
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        this.SuspendLayout();
        this.imageList.ImageSize = new Size(16, 16);
        this.imageList.Images.Add(new Bitmap(16, 16));
        this.imageList.Images.Add(new Bitmap(16, 16));
        // 
        // mainPanel
        // 
        this.mainPanel.Controls.Add(this.zoomTrackBar);
        this.mainPanel.Controls.Add(this.zoomButton);
        this.mainPanel.Controls.Add(this.spread);
        this.mainPanel.Dock = DockStyle.Fill;
        this.mainPanel.Name = "mainPanel";
        this.mainPanel.Size = new Size(900, 560);
        // 
        // spread
        // 
        this.spread.Dock = DockStyle.Fill;
        this.spread.Name = "spread";
        this.spread.Sheets.Add(this.sheetView1);
        this.spread.Change += this.Spread_Change;
        this.spread.EditChange += this.Spread_EditChange;
        this.spread.HyperLinkClicked += this.Spread_HyperLinkClicked;
        this.spread.Error += this.Spread_Error;
        this.spread.CellClick += this.Spread_CellClick;
        // 
        // zoomButton
        // 
        this.zoomButton.Name = "zoomButton";
        this.zoomButton.Size = new Size(50, 20);
        this.zoomButton.Text = "Zoom";
        this.zoomButton.Click += this.ZoomButton_Click;
        // 
        // zoomTrackBar
        // 
        this.zoomTrackBar.Maximum = 13;
        this.zoomTrackBar.Minimum = 0;
        this.zoomTrackBar.Name = "zoomTrackBar";
        this.zoomTrackBar.Size = new Size(150, 24);
        this.zoomTrackBar.Value = 7;
        this.zoomTrackBar.Visible = false;
        this.zoomTrackBar.ValueChanged += this.ZoomTrackBar_ValueChanged;
        this.zoomTrackBar.Leave += this.ZoomTrackBar_Leave;
        // 
        // bottomPanel
        // 
        this.bottomPanel.Controls.Add(this.radLabel1);
        this.bottomPanel.Controls.Add(this.radLabel2);
        this.bottomPanel.Controls.Add(this.saveButton);
        this.bottomPanel.Controls.Add(this.closeButton);
        this.bottomPanel.Dock = DockStyle.Bottom;
        this.bottomPanel.Name = "bottomPanel";
        this.bottomPanel.Size = new Size(900, 34);
        this.radLabel1.Location = new Point(8, 8);
        this.radLabel1.Name = "radLabel1";
        this.radLabel1.Text = string.Empty;
        this.radLabel2.Location = new Point(440, 8);
        this.radLabel2.Name = "radLabel2";
        this.radLabel2.Text = string.Empty;
        this.saveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.saveButton.ImageIndex = 0;
        this.saveButton.Location = new Point(732, 5);
        this.saveButton.Name = "saveButton";
        this.saveButton.Size = new Size(80, 24);
        this.saveButton.Text = "Save";
        this.saveButton.Click += this.SaveButton_Click;
        this.closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.closeButton.ImageIndex = 1;
        this.closeButton.Location = new Point(816, 5);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new Size(80, 24);
        this.closeButton.Text = "Close";
        this.closeButton.Click += this.CloseButton_Click;
        // 
        // ReportViewForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(900, 594);
        this.Controls.Add(this.mainPanel);
        this.Controls.Add(this.bottomPanel);
        this.zoomButton.BringToFront();
        this.zoomTrackBar.BringToFront();
        this.Name = "ReportViewForm";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Statements";
        this.Load += this.ReportViewForm_Load;
        this.FormClosing += this.ReportViewForm_FormClosing;
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        this.ResumeLayout(false);
    }
}
