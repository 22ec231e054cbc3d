using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

partial class EntryEditorForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    private RadLabel nameLabel;
    private RadLabel codeLabel;
    private RadLabel parentLabel;
    private RadTextBox nameTextBox;
    private RadButton closeButton;
    private RadButton saveButton;
    private RadDropDownList parentDropDown;
    private RadPanel buttonPanel;
    private RadGroupBox informationGroupBox;
    private RadTextBox codeTextBox;
    private RadDropDownList addressTypeDropDown;
    private RadLabel addressTypeLabel;
    private RadLabel addressLabel;
    private RadTextBox addressTextBox;
    private RadLabel referenceLabel;
    private RadTextBox referenceTextBox;
    private RadGroupBox profileGroupBox;
    private RadDropDownList classificationDropDown;
    private RadLabel classificationLabel;
    private RadDropDownList profileTypeDropDown;
    private RadLabel profileTypeLabel;
    private RadDropDownList scaleDropDown;
    private RadTextBox logoPathTextBox;
    private RadButton browseButton;
    private RadButton findButton;
    private RadButton addButton;
    private RadioButton organizationRadioButton;
    private RadioButton businessRadioButton;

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

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        nameLabel = new RadLabel();
        codeLabel = new RadLabel();
        parentLabel = new RadLabel();
        nameTextBox = new RadTextBox();
        closeButton = new RadButton();
        saveButton = new RadButton();
        parentDropDown = new RadDropDownList();
        buttonPanel = new RadPanel();
        informationGroupBox = new RadGroupBox();
        organizationRadioButton = new RadioButton();
        businessRadioButton = new RadioButton();
        addressTypeDropDown = new RadDropDownList();
        findButton = new RadButton();
        addressTypeLabel = new RadLabel();
        addressLabel = new RadLabel();
        addressTextBox = new RadTextBox();
        referenceLabel = new RadLabel();
        referenceTextBox = new RadTextBox();
        codeTextBox = new RadTextBox();
        profileGroupBox = new RadGroupBox();
        addButton = new RadButton();
        browseButton = new RadButton();
        logoPathTextBox = new RadTextBox();
        classificationDropDown = new RadDropDownList();
        classificationLabel = new RadLabel();
        profileTypeDropDown = new RadDropDownList();
        profileTypeLabel = new RadLabel();
        scaleDropDown = new RadDropDownList();
        ((System.ComponentModel.ISupportInitialize)(this.nameLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.codeLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.parentLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.nameTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.closeButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.saveButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.parentDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).BeginInit();
        this.buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.informationGroupBox)).BeginInit();
        this.informationGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.addressTypeDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.findButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.addressTypeLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.addressLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.addressTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.referenceLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.referenceTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.codeTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.profileGroupBox)).BeginInit();
        this.profileGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.addButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.browseButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.logoPathTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.classificationDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.classificationLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.profileTypeDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.profileTypeLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.scaleDropDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // nameLabel
        // 
        this.nameLabel.Location = new System.Drawing.Point(22, 95);
        this.nameLabel.Name = StringTable.Get(2103633630);
        this.nameLabel.Size = new System.Drawing.Size(87, 18);
        this.nameLabel.TabIndex = 0;
        this.nameLabel.Text = StringTable.Get(2103690892);
        // 
        // codeLabel
        // 
        this.codeLabel.Location = new System.Drawing.Point(22, 70);
        this.codeLabel.Name = StringTable.Get(2103684471);
        this.codeLabel.Size = new System.Drawing.Size(69, 18);
        this.codeLabel.TabIndex = 2;
        this.codeLabel.Text = StringTable.Get(2103684370);
        // 
        // parentLabel
        // 
        this.parentLabel.Location = new System.Drawing.Point(22, 45);
        this.parentLabel.Name = StringTable.Get(2103684432);
        this.parentLabel.Size = new System.Drawing.Size(73, 18);
        this.parentLabel.TabIndex = 4;
        this.parentLabel.Text = StringTable.Get(2103684521);
        // 
        // nameTextBox
        // 
        this.nameTextBox.Location = new System.Drawing.Point(175, 93);
        this.nameTextBox.Name = StringTable.Get(2103684541);
        this.nameTextBox.Size = new System.Drawing.Size(231, 20);
        this.nameTextBox.TabIndex = 3;
        this.nameTextBox.TabStop = false;
        // 
        // closeButton
        // 
        this.closeButton.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.closeButton.DialogResult = DialogResult.Cancel;
        this.closeButton.Location = new System.Drawing.Point(500, 5);
        this.closeButton.Name = StringTable.Get(2103592560);
        this.closeButton.Size = new System.Drawing.Size(52, 24);
        this.closeButton.TabIndex = 1;
        this.closeButton.Text = StringTable.Get(2103602269);
        this.closeButton.Click += new System.EventHandler(delegate { this.Close(); });
        // 
        // saveButton
        // 
        this.saveButton.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.saveButton.Location = new System.Drawing.Point(442, 5);
        this.saveButton.Name = StringTable.Get(2103696299);
        this.saveButton.Size = new System.Drawing.Size(52, 24);
        this.saveButton.TabIndex = 0;
        this.saveButton.Text = StringTable.Get(2103703725);
        this.saveButton.Click += new System.EventHandler(saveButton_Click);
        // 
        // parentDropDown
        // 
        this.parentDropDown.DropDownAnimationEnabled = true;
        this.parentDropDown.DropDownStyle = RadDropDownStyle.DropDownList;
        this.parentDropDown.Location = new System.Drawing.Point(175, 43);
        this.parentDropDown.Name = StringTable.Get(2103684496);
        this.parentDropDown.ShowImageInEditorArea = true;
        this.parentDropDown.Size = new System.Drawing.Size(231, 20);
        this.parentDropDown.TabIndex = 0;
        // 
        // buttonPanel
        // 
        this.buttonPanel.Controls.Add(this.saveButton);
        this.buttonPanel.Controls.Add(this.closeButton);
        this.buttonPanel.Dock = DockStyle.Bottom;
        this.buttonPanel.Location = new System.Drawing.Point(0, 377);
        this.buttonPanel.Name = StringTable.Get(2103600136);
        this.buttonPanel.Size = new System.Drawing.Size(555, 35);
        this.buttonPanel.TabIndex = 2;
        // 
        // informationGroupBox
        // 
        this.informationGroupBox.AccessibleRole = AccessibleRole.Grouping;
        this.informationGroupBox.Controls.Add(this.organizationRadioButton);
        this.informationGroupBox.Controls.Add(this.businessRadioButton);
        this.informationGroupBox.Controls.Add(this.addressTypeDropDown);
        this.informationGroupBox.Controls.Add(this.findButton);
        this.informationGroupBox.Controls.Add(this.addressTypeLabel);
        this.informationGroupBox.Controls.Add(this.parentLabel);
        this.informationGroupBox.Controls.Add(this.addressLabel);
        this.informationGroupBox.Controls.Add(this.nameLabel);
        this.informationGroupBox.Controls.Add(this.addressTextBox);
        this.informationGroupBox.Controls.Add(this.parentDropDown);
        this.informationGroupBox.Controls.Add(this.referenceLabel);
        this.informationGroupBox.Controls.Add(this.referenceTextBox);
        this.informationGroupBox.Controls.Add(this.codeLabel);
        this.informationGroupBox.Controls.Add(this.nameTextBox);
        this.informationGroupBox.Controls.Add(this.codeTextBox);
        this.informationGroupBox.FooterImageIndex = -1;
        this.informationGroupBox.FooterImageKey = "";
        this.informationGroupBox.HeaderImageIndex = -1;
        this.informationGroupBox.HeaderImageKey = "";
        this.informationGroupBox.HeaderMargin = new System.Windows.Forms.Padding(0);
        this.informationGroupBox.HeaderText = StringTable.Get(2103684585);
        this.informationGroupBox.Location = new System.Drawing.Point(7, 12);
        this.informationGroupBox.Name = StringTable.Get(2103601043);
        this.informationGroupBox.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.informationGroupBox.RootElement.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.informationGroupBox.Size = new System.Drawing.Size(542, 265);
        this.informationGroupBox.TabIndex = 0;
        this.informationGroupBox.Text = StringTable.Get(2103684585);
        // 
        // organizationRadioButton
        // 
        this.organizationRadioButton.AutoSize = true;
        this.organizationRadioButton.Font = new Font(StringTable.Get(2103602644), 8.25F, FontStyle.Bold);
        this.organizationRadioButton.Location = new System.Drawing.Point(137, 20);
        this.organizationRadioButton.Name = StringTable.Get(2103684544);
        this.organizationRadioButton.Size = new System.Drawing.Size(118, 17);
        this.organizationRadioButton.TabIndex = 10;
        this.organizationRadioButton.Text = StringTable.Get(2103684563);
        this.organizationRadioButton.UseVisualStyleBackColor = true;
        this.organizationRadioButton.CheckedChanged += new System.EventHandler(this.entityType_CheckedChanged);
        // 
        // businessRadioButton
        // 
        this.businessRadioButton.AutoSize = true;
        this.businessRadioButton.Checked = true;
        this.businessRadioButton.Font = new Font(StringTable.Get(2103602644), 8.25F, FontStyle.Bold);
        this.businessRadioButton.Location = new System.Drawing.Point(22, 20);
        this.businessRadioButton.Name = StringTable.Get(2103684133);
        this.businessRadioButton.Size = new System.Drawing.Size(111, 17);
        this.businessRadioButton.TabIndex = 9;
        this.businessRadioButton.TabStop = true;
        this.businessRadioButton.Text = StringTable.Get(2103684144);
        this.businessRadioButton.UseVisualStyleBackColor = true;
        this.businessRadioButton.CheckedChanged += new System.EventHandler(this.entityType_CheckedChanged);
        // 
        // addressTypeDropDown
        // 
        this.addressTypeDropDown.DropDownAnimationEnabled = true;
        this.addressTypeDropDown.DropDownStyle = RadDropDownStyle.DropDownList;
        this.addressTypeDropDown.Location = new System.Drawing.Point(175, 142);
        this.addressTypeDropDown.Name = StringTable.Get(2103684107);
        this.addressTypeDropDown.ShowImageInEditorArea = true;
        this.addressTypeDropDown.Size = new System.Drawing.Size(231, 20);
        this.addressTypeDropDown.TabIndex = 5;
        // 
        // findButton
        // 
        this.findButton.Location = new System.Drawing.Point(408, 68);
        this.findButton.Name = StringTable.Get(2103690828);
        this.findButton.Size = new System.Drawing.Size(52, 20);
        this.findButton.TabIndex = 2;
        this.findButton.Text = StringTable.Get(2103684117);
        this.findButton.Click += new System.EventHandler(this.findButton_Click);
        this.findButton.ScreenTipNeeded += delegate(object sender, ScreenTipNeededEventArgs args)
        {
            args.Delay = 100;
            Telerik.WinControls.UI.RadOffice2007ScreenTipElement screenTipElement = new Telerik.WinControls.UI.RadOffice2007ScreenTipElement();
            screenTipElement.CaptionLabel.Margin = new Padding(3);
            screenTipElement.MainTextLabel.ImageAlignment = ContentAlignment.MiddleCenter;
            screenTipElement.MainTextLabel.Margin = new Padding(1, 0, 1, 0);
            screenTipElement.MainTextLabel.Padding = new Padding(0, 0, 0, 3);
            screenTipElement.CaptionLabel.Text = StringTable.Get(2103689397);
            screenTipElement.MainTextLabel.Text = string.Empty;
            screenTipElement.EnableCustomSize = false;
            screenTipElement.CaptionLabel.Font = new Font(screenTipElement.Font, FontStyle.Regular);
            args.Item.ScreenTip = screenTipElement;
        };
        // 
        // addressTypeLabel
        // 
        this.addressTypeLabel.Location = new System.Drawing.Point(22, 144);
        this.addressTypeLabel.Name = StringTable.Get(2103601967);
        this.addressTypeLabel.Size = new System.Drawing.Size(89, 18);
        this.addressTypeLabel.TabIndex = 8;
        this.addressTypeLabel.Text = StringTable.Get(2103684198);
        // 
        // addressLabel
        // 
        this.addressLabel.Location = new System.Drawing.Point(22, 167);
        this.addressLabel.Name = StringTable.Get(2103602032);
        this.addressLabel.Size = new System.Drawing.Size(46, 18);
        this.addressLabel.TabIndex = 6;
        this.addressLabel.Text = StringTable.Get(2103590948);
        // 
        // addressTextBox
        // 
        this.addressTextBox.AcceptsReturn = true;
        this.addressTextBox.AcceptsTab = true;
        this.addressTextBox.Location = new System.Drawing.Point(175, 167);
        this.addressTextBox.Multiline = true;
        this.addressTextBox.Name = StringTable.Get(2103604222);
        this.addressTextBox.RootElement.StretchVertically = true;
        this.addressTextBox.ScrollBars = ScrollBars.Vertical;
        this.addressTextBox.Size = new System.Drawing.Size(352, 79);
        this.addressTextBox.TabIndex = 6;
        this.addressTextBox.TabStop = false;
        // 
        // referenceLabel
        // 
        this.referenceLabel.Location = new System.Drawing.Point(22, 119);
        this.referenceLabel.Name = StringTable.Get(2103600956);
        this.referenceLabel.Size = new System.Drawing.Size(73, 18);
        this.referenceLabel.TabIndex = 4;
        this.referenceLabel.Text = StringTable.Get(2103684223);
        // 
        // referenceTextBox
        // 
        this.referenceTextBox.Location = new System.Drawing.Point(175, 117);
        this.referenceTextBox.Name = StringTable.Get(2103684174);
        this.referenceTextBox.Size = new System.Drawing.Size(231, 20);
        this.referenceTextBox.TabIndex = 4;
        this.referenceTextBox.TabStop = false;
        // 
        // codeTextBox
        // 
        this.codeTextBox.Location = new System.Drawing.Point(175, 68);
        this.codeTextBox.Name = StringTable.Get(2103690977);
        this.codeTextBox.Size = new System.Drawing.Size(231, 20);
        this.codeTextBox.TabIndex = 1;
        this.codeTextBox.TabStop = false;
        // 
        // profileGroupBox
        // 
        this.profileGroupBox.AccessibleRole = AccessibleRole.Grouping;
        this.profileGroupBox.Controls.Add(this.addButton);
        this.profileGroupBox.Controls.Add(this.browseButton);
        this.profileGroupBox.Controls.Add(this.logoPathTextBox);
        this.profileGroupBox.Controls.Add(this.classificationDropDown);
        this.profileGroupBox.Controls.Add(this.classificationLabel);
        this.profileGroupBox.Controls.Add(this.profileTypeDropDown);
        this.profileGroupBox.Controls.Add(this.profileTypeLabel);
        this.profileGroupBox.Controls.Add(this.scaleDropDown);
        this.profileGroupBox.FooterImageIndex = -1;
        this.profileGroupBox.FooterImageKey = "";
        this.profileGroupBox.HeaderImageIndex = -1;
        this.profileGroupBox.HeaderImageKey = "";
        this.profileGroupBox.HeaderMargin = new System.Windows.Forms.Padding(0);
        this.profileGroupBox.HeaderText = StringTable.Get(2103689945);
        this.profileGroupBox.Location = new System.Drawing.Point(7, 283);
        this.profileGroupBox.Name = StringTable.Get(2103684185);
        this.profileGroupBox.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.profileGroupBox.RootElement.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.profileGroupBox.Size = new System.Drawing.Size(542, 88);
        this.profileGroupBox.TabIndex = 1;
        this.profileGroupBox.Text = StringTable.Get(2103689945);
        // 
        // addButton
        // 
        this.addButton.Font = new Font(StringTable.Get(2103629522), 10F, FontStyle.Bold);
        this.addButton.Location = new System.Drawing.Point(493, 50);
        this.addButton.Name = StringTable.Get(2103603120);
        this.addButton.Size = new System.Drawing.Size(24, 20);
        this.addButton.TabIndex = 17;
        this.addButton.Text = StringTable.Get(2103620650);
        this.addButton.Visible = false;
        this.addButton.ScreenTipNeeded += new ScreenTipNeededEventHandler(this.addButton_ScreenTipNeeded);
        // 
        // browseButton
        // 
        this.browseButton.Location = new System.Drawing.Point(437, 76);
        this.browseButton.Name = StringTable.Get(2103693162);
        this.browseButton.Size = new System.Drawing.Size(73, 24);
        this.browseButton.TabIndex = 4;
        this.browseButton.Text = StringTable.Get(2103629157);
        this.browseButton.Visible = false;
        this.browseButton.Click += new System.EventHandler(delegate
        {
            System.Windows.Forms.OpenFileDialog fd = new System.Windows.Forms.OpenFileDialog();
            fd.Title = StringTable.Get(2103600423);
            fd.InitialDirectory = System.Windows.Forms.Application.StartupPath;
            fd.Filter = StringTable.Get(2103600446);
            fd.FilterIndex = 2;
            fd.RestoreDirectory = true;
            if (fd.ShowDialog() == DialogResult.OK)
            {
                this.logoPathTextBox.Text = fd.FileName;
            }
            this.BringToFront();
            this.Activate();
        });
        // 
        // logoPathTextBox
        // 
        this.logoPathTextBox.Location = new System.Drawing.Point(440, 106);
        this.logoPathTextBox.Multiline = true;
        this.logoPathTextBox.Name = StringTable.Get(2103601120);
        this.logoPathTextBox.RootElement.StretchVertically = true;
        this.logoPathTextBox.ScrollBars = ScrollBars.Vertical;
        this.logoPathTextBox.Size = new System.Drawing.Size(87, 20);
        this.logoPathTextBox.TabIndex = 3;
        this.logoPathTextBox.TabStop = false;
        this.logoPathTextBox.Visible = false;
        // 
        // classificationDropDown
        // 
        this.classificationDropDown.DropDownAnimationEnabled = true;
        this.classificationDropDown.DropDownStyle = RadDropDownStyle.DropDownList;
        this.classificationDropDown.Location = new System.Drawing.Point(175, 24);
        this.classificationDropDown.Name = StringTable.Get(2103690189);
        this.classificationDropDown.ShowImageInEditorArea = true;
        this.classificationDropDown.Size = new System.Drawing.Size(290, 20);
        this.classificationDropDown.TabIndex = 0;
        // 
        // classificationLabel
        // 
        this.classificationLabel.Location = new System.Drawing.Point(22, 26);
        this.classificationLabel.Name = StringTable.Get(2103606544);
        this.classificationLabel.Size = new System.Drawing.Size(96, 18);
        this.classificationLabel.TabIndex = 11;
        this.classificationLabel.Text = StringTable.Get(2103690119);
        this.classificationLabel.ThemeName = StringTable.Get(2103600668);
        // 
        // profileTypeDropDown
        // 
        this.profileTypeDropDown.DropDownAnimationEnabled = true;
        this.profileTypeDropDown.DropDownStyle = RadDropDownStyle.DropDownList;
        this.profileTypeDropDown.Location = new System.Drawing.Point(175, 50);
        this.profileTypeDropDown.Name = StringTable.Get(2103689771);
        this.profileTypeDropDown.ShowImageInEditorArea = true;
        this.profileTypeDropDown.Size = new System.Drawing.Size(231, 20);
        this.profileTypeDropDown.TabIndex = 1;
        // 
        // profileTypeLabel
        // 
        this.profileTypeLabel.Location = new System.Drawing.Point(22, 52);
        this.profileTypeLabel.Name = StringTable.Get(2103603845);
        this.profileTypeLabel.Size = new System.Drawing.Size(90, 18);
        this.profileTypeLabel.TabIndex = 13;
        this.profileTypeLabel.Text = StringTable.Get(2103631918);
        this.profileTypeLabel.ThemeName = StringTable.Get(2103600668);
        // 
        // scaleDropDown
        // 
        this.scaleDropDown.DropDownAnimationEnabled = true;
        this.scaleDropDown.DropDownStyle = RadDropDownStyle.DropDownList;
        this.scaleDropDown.Location = new System.Drawing.Point(437, 50);
        this.scaleDropDown.Name = StringTable.Get(2103692303);
        this.scaleDropDown.ShowImageInEditorArea = true;
        this.scaleDropDown.Size = new System.Drawing.Size(50, 20);
        this.scaleDropDown.TabIndex = 2;
        this.scaleDropDown.Visible = false;
        // 
        // EntryEditorForm
        // 
        this.AcceptButton = this.saveButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.closeButton;
        this.ClientSize = new System.Drawing.Size(555, 412);
        this.Controls.Add(this.profileGroupBox);
        this.Controls.Add(this.informationGroupBox);
        this.Controls.Add(this.buttonPanel);
        this.Margin = new System.Windows.Forms.Padding(2);
        this.MinimizeBox = false;
        this.Name = StringTable.Get(2103684270);
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringTable.Get(2103684281);
        this.Load += new System.EventHandler(this.EntryEditorForm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.nameLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.codeLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.parentLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.nameTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.closeButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.saveButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.parentDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).EndInit();
        this.buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.informationGroupBox)).EndInit();
        this.informationGroupBox.ResumeLayout(false);
        this.informationGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.addressTypeDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.findButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.addressTypeLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.addressLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.addressTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.referenceLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.referenceTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.codeTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.profileGroupBox)).EndInit();
        this.profileGroupBox.ResumeLayout(false);
        this.profileGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.addButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.browseButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.logoPathTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.classificationDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.classificationLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.profileTypeDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.profileTypeLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.scaleDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion
}
