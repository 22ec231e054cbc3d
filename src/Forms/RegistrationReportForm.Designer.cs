using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed partial class RegistrationReportForm
{
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationReportForm));
        this.radgbSelectPage = new Telerik.WinControls.UI.RadGroupBox();
        this.lbCashFlow = new Telerik.WinControls.UI.RadLabel();
        this.lbCondsolited = new Telerik.WinControls.UI.RadLabel();
        this.rdconsolidated = new System.Windows.Forms.RadioButton();
        this.rdstandAlone = new System.Windows.Forms.RadioButton();
        this.radlblStep2 = new Telerik.WinControls.UI.RadLabel();
        this.lbluserchoice = new Telerik.WinControls.UI.RadLabel();
        this.radbtnSubCancel = new Telerik.WinControls.UI.RadButton();
        this.radbtnSubmitDeclaration = new Telerik.WinControls.UI.RadButton();
        this.radpnlSign = new Telerik.WinControls.UI.RadPanel();
        this.panel1 = new Telerik.WinControls.UI.RadPanel();
        this.radlblstrCompanyName = new Telerik.WinControls.UI.RadLabel();
        this.radlbluserCompanyName = new Telerik.WinControls.UI.RadLabel();
        this.radlblDeclarationText = new Telerik.WinControls.UI.RadLabel();
        this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
        this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
        ((System.ComponentModel.ISupportInitialize)(this.radgbSelectPage)).BeginInit();
        this.radgbSelectPage.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.lbCashFlow)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lbCondsolited)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radlblStep2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lbluserchoice)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radbtnSubCancel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radbtnSubmitDeclaration)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radpnlSign)).BeginInit();
        this.radpnlSign.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.radlblstrCompanyName)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radlbluserCompanyName)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radlblDeclarationText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        //
        // radgbSelectPage
        //
        this.radgbSelectPage.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.radgbSelectPage.Controls.Add(this.lbCashFlow);
        this.radgbSelectPage.Controls.Add(this.lbCondsolited);
        this.radgbSelectPage.Controls.Add(this.rdconsolidated);
        this.radgbSelectPage.Controls.Add(this.rdstandAlone);
        this.radgbSelectPage.FooterImageIndex = -1;
        this.radgbSelectPage.FooterImageKey = "";
        this.radgbSelectPage.HeaderImageIndex = -1;
        this.radgbSelectPage.HeaderImageKey = "";
        this.radgbSelectPage.HeaderMargin = new System.Windows.Forms.Padding(0);
        this.radgbSelectPage.HeaderText = "Select Statement";
        this.radgbSelectPage.Location = new System.Drawing.Point(24, 35);
        this.radgbSelectPage.Name = "radgbSelectPage";
        this.radgbSelectPage.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.radgbSelectPage.RootElement.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.radgbSelectPage.Size = new System.Drawing.Size(291, 87);
        this.radgbSelectPage.TabIndex = 0;
        this.radgbSelectPage.Text = "Select Statement";
        ((Telerik.WinControls.Primitives.FillPrimitive)(this.radgbSelectPage.GetChildAt(0).GetChildAt(1).GetChildAt(0))).BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(255)))), ((int)(((byte)(202)))));
        ((Telerik.WinControls.Primitives.FillPrimitive)(this.radgbSelectPage.GetChildAt(0).GetChildAt(1).GetChildAt(0))).SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
        //
        // lbCashFlow
        //
        this.lbCashFlow.Location = new System.Drawing.Point(36, 54);
        this.lbCashFlow.Name = "lbCashFlow";
        this.lbCashFlow.Size = new System.Drawing.Size(120, 18);
        this.lbCashFlow.TabIndex = 3;
        this.lbCashFlow.Text = "Cash Flow Statement";
        //
        // lbCondsolited
        //
        this.lbCondsolited.Location = new System.Drawing.Point(35, 27);
        this.lbCondsolited.Name = "lbCondsolited";
        this.lbCondsolited.Size = new System.Drawing.Size(125, 18);
        this.lbCondsolited.TabIndex = 2;
        this.lbCondsolited.Text = "Condsolidated Statement";
        //
        // rdconsolidated
        //
        this.rdconsolidated.AutoSize = true;
        this.rdconsolidated.Location = new System.Drawing.Point(209, 54);
        this.rdconsolidated.Name = "rdconsolidated";
        this.rdconsolidated.Size = new System.Drawing.Size(55, 17);
        this.rdconsolidated.TabIndex = 1;
        this.rdconsolidated.Text = "Cash Flow Statement";
        this.rdconsolidated.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.rdconsolidated.UseVisualStyleBackColor = true;
        this.rdconsolidated.CheckedChanged += new System.EventHandler((object sender, System.EventArgs e) => {
            this.lbluserchoice.Text =ValueConverter.bpa( rdconsolidated.Text).ToString();
            return;
        });
        //
        // rdstandAlone
        //
        this.rdstandAlone.AutoSize = true;
        this.rdstandAlone.Checked = true;
        this.rdstandAlone.Location = new System.Drawing.Point(210, 27);
        this.rdstandAlone.Name = "rdstandAlone";
        this.rdstandAlone.Size = new System.Drawing.Size(49, 17);
        this.rdstandAlone.TabIndex = 0;
        this.rdstandAlone.TabStop = true;
        this.rdstandAlone.Text = "Standalone";
        this.rdstandAlone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.rdstandAlone.UseVisualStyleBackColor = true;
        this.rdstandAlone.CheckedChanged += new System.EventHandler(this.rdstandAlone_CheckedChanged_1);
        //
        // radlblStep2
        //
        this.radlblStep2.AutoSize = false;
        this.radlblStep2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.radlblStep2.Location = new System.Drawing.Point(56, 125);
        this.radlblStep2.Name = "radlblStep2";
        this.radlblStep2.Size = new System.Drawing.Size(112, 32);
        this.radlblStep2.TabIndex = 6;
        this.radlblStep2.Text = "Step: 2  Select Statement";
        //
        // lbluserchoice
        //
        this.lbluserchoice.AutoSize = false;
        this.lbluserchoice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.lbluserchoice.Location = new System.Drawing.Point(230, 132);
        this.lbluserchoice.Name = "lbluserchoice";
        this.lbluserchoice.Size = new System.Drawing.Size(54, 18);
        this.lbluserchoice.TabIndex = 9;
        this.lbluserchoice.Text = "0";
        this.lbluserchoice.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
        //
        // radbtnSubCancel
        //
        this.radbtnSubCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.radbtnSubCancel.Location = new System.Drawing.Point(271, 208);
        this.radbtnSubCancel.Name = "radbtnSubCancel";
        this.radbtnSubCancel.Size = new System.Drawing.Size(62, 24);
        this.radbtnSubCancel.TabIndex = 1;
        this.radbtnSubCancel.Text = "Cancel";
        this.radbtnSubCancel.Click += new System.EventHandler(this.btnCancel_Click);
        //
        // radbtnSubmitDeclaration
        //
        this.radbtnSubmitDeclaration.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.radbtnSubmitDeclaration.Location = new System.Drawing.Point(137, 208);
        this.radbtnSubmitDeclaration.Name = "radbtnSubmitDeclaration";
        this.radbtnSubmitDeclaration.Size = new System.Drawing.Size(130, 24);
        this.radbtnSubmitDeclaration.TabIndex = 0;
        this.radbtnSubmitDeclaration.Text = "Submit Declaration";
        this.radbtnSubmitDeclaration.Click += new System.EventHandler((object sender, System.EventArgs e) => {
            RegistrationDetailsForm ghiDeclarationViewer = new RegistrationDetailsForm(this.inputDoc, this);
            ghiDeclarationViewer.ShowDialog();
            return;
        });
        //
        // radpnlSign
        //
        this.radpnlSign.Controls.Add(this.radbtnSubCancel);
        this.radpnlSign.Controls.Add(this.radgbSelectPage);
        this.radpnlSign.Controls.Add(this.radbtnSubmitDeclaration);
        this.radpnlSign.Controls.Add(this.radLabel3);
        this.radpnlSign.Controls.Add(this.radLabel2);
        this.radpnlSign.Controls.Add(this.radlblStep2);
        this.radpnlSign.Controls.Add(this.lbluserchoice);
        this.radpnlSign.Dock = System.Windows.Forms.DockStyle.Right;
        this.radpnlSign.Location = new System.Drawing.Point(342, 0);
        this.radpnlSign.Name = "radpnlSign";
        this.radpnlSign.Size = new System.Drawing.Size(392, 255);
        this.radpnlSign.TabIndex = 13;
        //
        // panel1
        //
        this.panel1.Controls.Add(this.radlblstrCompanyName);
        this.panel1.Controls.Add(this.radlbluserCompanyName);
        this.panel1.Controls.Add(this.radlblDeclarationText);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
        this.panel1.Location = new System.Drawing.Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(343, 255);
        this.panel1.TabIndex = 14;
        this.panel1.Paint += new System.Windows.Forms.PaintEventHandler((object sender, PaintEventArgs e) => {
            return;
        });
        //
        // radlblstrCompanyName
        //
        this.radlblstrCompanyName.AutoSize = false;
        this.radlblstrCompanyName.Font = new System.Drawing.Font("Tahoma", 10F);
        this.radlblstrCompanyName.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
        this.radlblstrCompanyName.Location = new System.Drawing.Point(6, 65);
        this.radlblstrCompanyName.Name = "radlblstrCompanyName";
        this.radlblstrCompanyName.RootElement.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
        this.radlblstrCompanyName.Size = new System.Drawing.Size(330, 141);
        this.radlblstrCompanyName.TabIndex = 14;
        this.radlblstrCompanyName.Text = "";
        this.radlblstrCompanyName.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
        //
        // radlbluserCompanyName
        //
        this.radlbluserCompanyName.AutoSize = false;
        this.radlbluserCompanyName.Font = new System.Drawing.Font("Tahoma", 10F);
        this.radlbluserCompanyName.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
        this.radlbluserCompanyName.Location = new System.Drawing.Point(6, 41);
        this.radlbluserCompanyName.Name = "radlbluserCompanyName";
        this.radlbluserCompanyName.RootElement.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
        this.radlbluserCompanyName.Size = new System.Drawing.Size(330, 21);
        this.radlbluserCompanyName.TabIndex = 13;
        this.radlbluserCompanyName.Text = "";
        this.radlbluserCompanyName.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        //
        // radlblDeclarationText
        //
        this.radlblDeclarationText.AutoSize = false;
        this.radlblDeclarationText.Font = new System.Drawing.Font("Tahoma", 10F);
        this.radlblDeclarationText.ForeColor = System.Drawing.Color.Maroon;
        this.radlblDeclarationText.Location = new System.Drawing.Point(6, 3);
        this.radlblDeclarationText.Name = "radlblDeclarationText";
        this.radlblDeclarationText.RootElement.ForeColor = System.Drawing.Color.Maroon;
        this.radlblDeclarationText.Size = new System.Drawing.Size(330, 37);
        this.radlblDeclarationText.TabIndex = 12;
        this.radlblDeclarationText.Text = "I <b>{0}</b> on behalf of {1} hereby declare that this XBRL represents a complete " +
            "set of financial statement and is submitted in accordance with regulatory requir" +
            "ement.";
        this.radlblDeclarationText.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        //
        // radLabel3
        //
        this.radLabel3.Font = new System.Drawing.Font("Tahoma", 10F);
        this.radLabel3.Location = new System.Drawing.Point(14, 3);
        this.radLabel3.Name = "radLabel3";
        this.radLabel3.Size = new System.Drawing.Size(377, 21);
        this.radLabel3.TabIndex = 11;
        this.radLabel3.Text = "" + 
    "";
        //
        // radLabel2
        //
        this.radLabel2.AutoSize = false;
        this.radLabel2.BackColor = System.Drawing.Color.Black;
        this.radLabel2.Location = new System.Drawing.Point(224, 128);
        this.radLabel2.Name = "radLabel2";
        this.radLabel2.Size = new System.Drawing.Size(75, 1);
        this.radLabel2.TabIndex = 10;
        //
        // RegistrationReportForm
        //
        this.AcceptButton = this.radbtnSubmitDeclaration;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(255)))), ((int)(((byte)(202)))));
        this.CancelButton = this.radbtnSubCancel;
        this.ClientSize = new System.Drawing.Size(734, 255);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.radpnlSign);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "RegistrationReportForm";
        this.RootElement.ApplyShapeToControl = true;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Declaration";
        this.ThemeName = "Office2010";
        this.Load += new System.EventHandler(this.Declaration_Load);
        ((System.ComponentModel.ISupportInitialize)(this.radgbSelectPage)).EndInit();
        this.radgbSelectPage.ResumeLayout(false);
        this.radgbSelectPage.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.lbCashFlow)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lbCondsolited)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radlblStep2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lbluserchoice)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radbtnSubCancel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radbtnSubmitDeclaration)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radpnlSign)).EndInit();
        this.radpnlSign.ResumeLayout(false);
        this.radpnlSign.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
        this.panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.radlblstrCompanyName)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radlbluserCompanyName)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radlblDeclarationText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);

    }
}
