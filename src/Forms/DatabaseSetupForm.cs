/*
 * Lets the user pick the folder where created output is written, stores it in AppSettingsStore and
 * refreshes the owning MainForm2 on success. The form also holds a panel for the creation source
 * and connection settings. Its Load handler hides that panel and shrinks the form to the output
 * panel, and initialiseDialog and doEssentialFunctionForCreate both branch on that panel's Visible
 * flag. initialiseDialog fills the controls from stored settings at load; Weiter runs
 * doEssentialFunctionForCreate, which checks the input, saves, reloads records and closes. After a
 * failed connection test or an exception, settings are reloaded so that unsaved values are
 * dropped.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

public sealed class DatabaseSetupForm : RadForm
{
    private System.ComponentModel.IContainer components;
    private RadPanel radPanel1;
    private RadPanel radPanel2;
    private RadButton cancelButton;
    private RadButton radButton2;
    private RadPanel radPanel5;
    private RadPanel radPanel4;
    /// <summary>
    /// Holds the access code setting; its text is masked with '*'.
    /// </summary>
    private RadTextBox passwordTextBox;
    private RadLabel radLabel4;
    private RadTextBox radTextBox2;
    private RadLabel radLabel3;
    private RadRadioButton radRadioButton1;
    private RadRadioButton radRadioButton2;
    private RadTextBox radTextBox6;
    private RadLabel radLabel5;
    /// <summary>
    /// Item 0 maps to the server name Erstelle_aus_Kodex and item 1 to Erstelle_aus_Excel;
    /// doEssentialFunctionForCreate decides by index, not by the items' tags.
    /// </summary>
    private RadDropDownList cb_ArtDerExcel;
    private RadLabel radLabel6;
    private RadPanel pa_Eingabe;
    private RadPanel pa_Ausgabe;
    private RadTextBox tb_Ausgabepfad;
    private RadRadioButton rb_Ausgabepfad_Relativ;
    private RadRadioButton rb_Ausgabepfad_Absolut;
    private RadButton radButton1;
    /// <summary>
    /// Owning main form; its ReloadRecords runs only after the settings step succeeds.
    /// </summary>
    private MainForm2 instIxbrlObj;
    /// <summary>
    /// Set only by the startup constructor; when true, Abbruch may exit the whole application
    /// instead of only closing the form.
    /// </summary>
    private bool defaultCreation;
    public DatabaseSetupForm(MainForm2 i)
    {
        this.instIxbrlObj = i;
        this.InitializeComponent();
    }
    public DatabaseSetupForm(MainForm2 i, bool isstartup)
    {
        this.instIxbrlObj = i;
        this.defaultCreation = isstartup;
        this.InitializeComponent();
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Builds the controls and wires their behaviour. The two encryption radio buttons share
    /// radPanel5 and both drive radPanel4.Enabled, so the file name and password fields are usable
    /// only while radRadioButton1 is checked. Pfad opens a folder browser. While
    /// rb_Ausgabepfad_Relativ is checked, the browser starts at the typed path if it exists, or
    /// else at the default data folder. With defaultCreation set, Abbruch exits the application if
    /// File.Exists is false for the log folder path, or on a first start whose log folder is a
    /// network path; otherwise it closes the form.
    /// </summary>
    private void InitializeComponent()
    {
        RadListDataItem radListDataItem = new RadListDataItem();
        RadListDataItem radListDataItem2 = new RadListDataItem();
        radPanel1 = new RadPanel();
        pa_Eingabe = new RadPanel();
        cb_ArtDerExcel = new RadDropDownList();
        radLabel6 = new RadLabel();
        radPanel5 = new RadPanel();
        radPanel4 = new RadPanel();
        passwordTextBox = new RadTextBox();
        radLabel4 = new RadLabel();
        radTextBox2 = new RadTextBox();
        radLabel3 = new RadLabel();
        radRadioButton1 = new RadRadioButton();
        radRadioButton2 = new RadRadioButton();
        radTextBox6 = new RadTextBox();
        radLabel5 = new RadLabel();
        radPanel2 = new RadPanel();
        cancelButton = new RadButton();
        radButton2 = new RadButton();
        pa_Ausgabe = new RadPanel();
        rb_Ausgabepfad_Relativ = new RadRadioButton();
        rb_Ausgabepfad_Absolut = new RadRadioButton();
        radButton1 = new RadButton();
        tb_Ausgabepfad = new RadTextBox();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
        ((System.Windows.Forms.Control)this.radPanel1).SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pa_Eingabe)).BeginInit();
        ((System.Windows.Forms.Control)this.pa_Eingabe).SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cb_ArtDerExcel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel5)).BeginInit();
        ((System.Windows.Forms.Control)this.radPanel5).SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel4)).BeginInit();
        ((System.Windows.Forms.Control)this.radPanel4).SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.passwordTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radTextBox2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radRadioButton1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radRadioButton2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radTextBox6)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).BeginInit();
        ((System.Windows.Forms.Control)this.radPanel2).SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButton2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pa_Ausgabe)).BeginInit();
        ((System.Windows.Forms.Control)this.pa_Ausgabe).SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.rb_Ausgabepfad_Relativ)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rb_Ausgabepfad_Absolut)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radButton1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.tb_Ausgabepfad)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        ((System.Windows.Forms.Control)this).SuspendLayout();
        ((System.Windows.Forms.Control)this.radPanel1).Controls.Add((System.Windows.Forms.Control)this.pa_Ausgabe);
        ((System.Windows.Forms.Control)this.radPanel1).Controls.Add((System.Windows.Forms.Control)this.pa_Eingabe);
        ((System.Windows.Forms.Control)this.radPanel1).Controls.Add((System.Windows.Forms.Control)this.radPanel2);
        ((System.Windows.Forms.Control)this.radPanel1).Dock = System.Windows.Forms.DockStyle.Fill;
        ((System.Windows.Forms.Control)this.radPanel1).Location = new System.Drawing.Point(0, 0);
        ((System.Windows.Forms.Control)this.radPanel1).Name = "radPanel1";
        ((System.Windows.Forms.Control)this.radPanel1).Size = new System.Drawing.Size(342, 306);
        ((System.Windows.Forms.Control)this.radPanel1).TabIndex = 0;
        ((RadElement)(BorderPrimitive)((RadControl)this.radPanel1).GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;
        ((System.Windows.Forms.Control)this.pa_Eingabe).Controls.Add((System.Windows.Forms.Control)this.radLabel6);
        ((System.Windows.Forms.Control)this.pa_Eingabe).Controls.Add((System.Windows.Forms.Control)this.cb_ArtDerExcel);
        ((System.Windows.Forms.Control)this.pa_Eingabe).Controls.Add((System.Windows.Forms.Control)this.radPanel5);
        ((System.Windows.Forms.Control)this.pa_Eingabe).Dock = System.Windows.Forms.DockStyle.Top;
        ((System.Windows.Forms.Control)this.pa_Eingabe).Location = new System.Drawing.Point(0, 0);
        ((System.Windows.Forms.Control)this.pa_Eingabe).Name = "pa_Eingabe";
        ((System.Windows.Forms.Control)this.pa_Eingabe).Size = new System.Drawing.Size(342, 171);
        ((System.Windows.Forms.Control)this.pa_Eingabe).TabIndex = 9;
        cb_ArtDerExcel.DropDownAnimationEnabled = true;
        cb_ArtDerExcel.DropDownStyle = RadDropDownStyle.DropDownList;
        radListDataItem.Selected = true;
        radListDataItem.Tag = (object)"Erstelle_aus_Kodex";
        radListDataItem.Text = "Aus Kodexdatei";
        ((RadListDataItem)radListDataItem).TextWrap = true;
        radListDataItem2.Tag = (object)"Erstelle_aus_Excel";
        radListDataItem2.Text = "Aus Excelmapping";
        ((RadListDataItem)radListDataItem2).TextWrap = true;
        cb_ArtDerExcel.Items.Add(radListDataItem);
        cb_ArtDerExcel.Items.Add(radListDataItem2);
        cb_ArtDerExcel.Location = new System.Drawing.Point(76, 3);
        cb_ArtDerExcel.Name = "cb_ArtDerExcel";
        cb_ArtDerExcel.ShowImageInEditorArea = true;
        ((System.Windows.Forms.Control)cb_ArtDerExcel).Size = new System.Drawing.Size(106, 20);
        ((System.Windows.Forms.Control)cb_ArtDerExcel).TabIndex = 8;
        ((System.Windows.Forms.Control)cb_ArtDerExcel).Text = "Aus Kodexdatei";
        cb_ArtDerExcel.SelectedIndexChanged += (cb_ArtDerExcel_SelectedIndexChanged);
        radLabel6.Location = new System.Drawing.Point(17, 3);
        radLabel6.Name = "radLabel6";
        ((System.Windows.Forms.Control)radLabel6).Size = new System.Drawing.Size(53, 18);
        ((System.Windows.Forms.Control)radLabel6).TabIndex = 7;
        ((System.Windows.Forms.Control)radLabel6).Text = "Erstellung:";
        ((System.Windows.Forms.Control)this.radPanel5).Controls.Add((System.Windows.Forms.Control)this.radPanel4);
        ((System.Windows.Forms.Control)this.radPanel5).Controls.Add((System.Windows.Forms.Control)this.radRadioButton1);
        ((System.Windows.Forms.Control)this.radPanel5).Controls.Add((System.Windows.Forms.Control)this.radRadioButton2);
        ((System.Windows.Forms.Control)this.radPanel5).Controls.Add((System.Windows.Forms.Control)this.radTextBox6);
        ((System.Windows.Forms.Control)this.radPanel5).Controls.Add((System.Windows.Forms.Control)this.radLabel5);
        ((System.Windows.Forms.Control)this.radPanel5).Location = new System.Drawing.Point(5, 26);
        ((System.Windows.Forms.Control)this.radPanel5).Name = "radPanel5";
        ((System.Windows.Forms.Control)this.radPanel5).Size = new System.Drawing.Size(334, 140);
        ((System.Windows.Forms.Control)this.radPanel5).TabIndex = 1;
        ((RadElement)(BorderPrimitive)((RadControl)this.radPanel5).GetChildAt(0).GetChildAt(1)).Visibility = ElementVisibility.Collapsed;
        ((System.Windows.Forms.Control)this.radPanel4).Controls.Add((System.Windows.Forms.Control)this.passwordTextBox);
        ((System.Windows.Forms.Control)this.radPanel4).Controls.Add((System.Windows.Forms.Control)this.radLabel4);
        ((System.Windows.Forms.Control)this.radPanel4).Controls.Add((System.Windows.Forms.Control)this.radTextBox2);
        ((System.Windows.Forms.Control)this.radPanel4).Controls.Add((System.Windows.Forms.Control)this.radLabel3);
        ((System.Windows.Forms.Control)this.radPanel4).Location = new System.Drawing.Point(55, 75);
        ((System.Windows.Forms.Control)this.radPanel4).Name = "radPanel4";
        ((System.Windows.Forms.Control)this.radPanel4).Size = new System.Drawing.Size(260, 59);
        ((System.Windows.Forms.Control)this.radPanel4).TabIndex = 10;
        ((System.Windows.Forms.Control)this.passwordTextBox).Location = new System.Drawing.Point(67, 32);
        ((System.Windows.Forms.Control)this.passwordTextBox).Name = "passwordTextBox";
        ((RadTextBoxBase)this.passwordTextBox).PasswordChar = '*';
        ((System.Windows.Forms.Control)this.passwordTextBox).Size = new System.Drawing.Size(186, 20);
        ((System.Windows.Forms.Control)this.passwordTextBox).TabIndex = 6;
        ((System.Windows.Forms.Control)this.passwordTextBox).TabStop = false;
        ((System.Windows.Forms.Control)this.radLabel4).Location = new System.Drawing.Point(5, 34);
        ((System.Windows.Forms.Control)this.radLabel4).Name = "radLabel4";
        ((System.Windows.Forms.Control)this.radLabel4).Size = new System.Drawing.Size(53, 18);
        ((System.Windows.Forms.Control)this.radLabel4).TabIndex = 5;
        ((System.Windows.Forms.Control)this.radLabel4).Text = "Passwort:";
        ((System.Windows.Forms.Control)this.radTextBox2).Location = new System.Drawing.Point(67, 6);
        ((System.Windows.Forms.Control)this.radTextBox2).Name = "radTextBox2";
        ((System.Windows.Forms.Control)this.radTextBox2).Size = new System.Drawing.Size(186, 20);
        ((System.Windows.Forms.Control)this.radTextBox2).TabIndex = 4;
        ((System.Windows.Forms.Control)this.radTextBox2).TabStop = false;
        ((System.Windows.Forms.Control)this.radLabel3).Location = new System.Drawing.Point(5, 8);
        ((System.Windows.Forms.Control)this.radLabel3).Name = "radLabel3";
        ((System.Windows.Forms.Control)this.radLabel3).Size = new System.Drawing.Size(56, 18);
        ((System.Windows.Forms.Control)this.radLabel3).TabIndex = 3;
        ((System.Windows.Forms.Control)this.radLabel3).Text = "Dateiname:";
        ((System.Windows.Forms.Control)this.radRadioButton1).Location = new System.Drawing.Point(12, 55);
        ((System.Windows.Forms.Control)this.radRadioButton1).Name = "radRadioButton1";
        ((System.Windows.Forms.Control)this.radRadioButton1).Size = new System.Drawing.Size(197, 18);
        ((System.Windows.Forms.Control)this.radRadioButton1).TabIndex = 9;
        ((System.Windows.Forms.Control)this.radRadioButton1).Text = "Mit Dokumentproperty verschlüsselt:";
        ((RadToggleButton)this.radRadioButton1).ToggleState = ToggleState.On;
        ((RadToggleButton)this.radRadioButton1).ToggleStateChanged += (delegate
        {
            ((System.Windows.Forms.Control)this.radPanel4).Enabled = ((RadToggleButton)this.radRadioButton1).IsChecked;
        });
        ((System.Windows.Forms.Control)this.radRadioButton2).Location = new System.Drawing.Point(12, 34);
        ((System.Windows.Forms.Control)this.radRadioButton2).Name = "radRadioButton2";
        ((System.Windows.Forms.Control)this.radRadioButton2).Size = new System.Drawing.Size(167, 18);
        ((System.Windows.Forms.Control)this.radRadioButton2).TabIndex = 8;
        ((System.Windows.Forms.Control)this.radRadioButton2).Text = "Mit Datei / Passwort verschlüsselt:";
        ((RadToggleButton)this.radRadioButton2).ToggleStateChanged += (delegate
        {
            ((System.Windows.Forms.Control)this.radPanel4).Enabled = !((RadToggleButton)this.radRadioButton2).IsChecked;
        });
        ((System.Windows.Forms.Control)this.radTextBox6).Location = new System.Drawing.Point(71, 10);
        ((System.Windows.Forms.Control)this.radTextBox6).Name = "radTextBox6";
        ((System.Windows.Forms.Control)this.radTextBox6).Size = new System.Drawing.Size(235, 20);
        ((System.Windows.Forms.Control)this.radTextBox6).TabIndex = 7;
        ((System.Windows.Forms.Control)this.radTextBox6).TabStop = false;
        ((System.Windows.Forms.Control)this.radLabel5).Location = new System.Drawing.Point(12, 12);
        ((System.Windows.Forms.Control)this.radLabel5).Name = "radLabel5";
        ((System.Windows.Forms.Control)this.radLabel5).Size = new System.Drawing.Size(37, 18);
        ((System.Windows.Forms.Control)this.radLabel5).TabIndex = 6;
        ((System.Windows.Forms.Control)this.radLabel5).Text = "Dokten:";
        ((System.Windows.Forms.Control)this.radPanel2).Controls.Add((System.Windows.Forms.Control)this.cancelButton);
        ((System.Windows.Forms.Control)this.radPanel2).Controls.Add((System.Windows.Forms.Control)this.radButton2);
        ((System.Windows.Forms.Control)this.radPanel2).Dock = System.Windows.Forms.DockStyle.Bottom;
        ((System.Windows.Forms.Control)this.radPanel2).Location = new System.Drawing.Point(0, 276);
        ((System.Windows.Forms.Control)this.radPanel2).Name = "radPanel2";
        ((System.Windows.Forms.Control)this.radPanel2).Size = new System.Drawing.Size(342, 30);
        ((System.Windows.Forms.Control)this.radPanel2).TabIndex = 0;
        ((System.Windows.Forms.Control)this.cancelButton).Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        cancelButton.DialogResult = DialogResult.Cancel;
        ((System.Windows.Forms.Control)this.cancelButton).Location = new System.Drawing.Point(288, 3);
        ((System.Windows.Forms.Control)this.cancelButton).Name = "cancelButton";
        ((System.Windows.Forms.Control)this.cancelButton).Size = new System.Drawing.Size(51, 24);
        ((System.Windows.Forms.Control)this.cancelButton).TabIndex = 1;
        ((System.Windows.Forms.Control)this.cancelButton).Text = "Abbruch";
        ((System.Windows.Forms.Control)this.cancelButton).Click += ((object sender, EventArgs e) => {
            if (defaultCreation)
            {
                if (!File.Exists(AppSettingsStore.GetLogFolder()) || (AppSettingsStore.GetStartupState() == AppSettingsStore.StartupState.FirstStart && AppSettingsStore.IsNetworkPath(AppSettingsStore.GetLogFolder())))
                {
                    System.Windows.Forms.Application.Exit();
                    return;
                }
                this.Close();
                return;

            }
            this.Close();
       });
        ((System.Windows.Forms.Control)this.radButton2).Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        ((System.Windows.Forms.Control)this.radButton2).Location = new System.Drawing.Point(228, 3);
        ((System.Windows.Forms.Control)this.radButton2).Name = "radButton2";
        ((System.Windows.Forms.Control)this.radButton2).Size = new System.Drawing.Size(56, 24);
        ((System.Windows.Forms.Control)this.radButton2).TabIndex = 0;
        ((System.Windows.Forms.Control)this.radButton2).Text = "Weiter";
        ((System.Windows.Forms.Control)this.radButton2).Click += ((object sender, EventArgs e) => {
            doEssentialFunctionForCreate();
       });
        ((System.Windows.Forms.Control)this.pa_Ausgabe).Controls.Add((System.Windows.Forms.Control)this.radButton1);
        ((System.Windows.Forms.Control)this.pa_Ausgabe).Controls.Add((System.Windows.Forms.Control)this.tb_Ausgabepfad);
        ((System.Windows.Forms.Control)this.pa_Ausgabe).Controls.Add((System.Windows.Forms.Control)this.rb_Ausgabepfad_Absolut);
        ((System.Windows.Forms.Control)this.pa_Ausgabe).Controls.Add((System.Windows.Forms.Control)this.rb_Ausgabepfad_Relativ);
        ((System.Windows.Forms.Control)this.pa_Ausgabe).Dock = System.Windows.Forms.DockStyle.Top;
        ((System.Windows.Forms.Control)this.pa_Ausgabe).Location = new System.Drawing.Point(0, 171);
        ((System.Windows.Forms.Control)this.pa_Ausgabe).Name = "radPanel3";
        ((System.Windows.Forms.Control)this.pa_Ausgabe).Size = new System.Drawing.Size(342, 103);
        ((System.Windows.Forms.Control)this.pa_Ausgabe).TabIndex = 10;
        ((System.Windows.Forms.Control)this.rb_Ausgabepfad_Relativ).Location = new System.Drawing.Point(12, 6);
        ((System.Windows.Forms.Control)this.rb_Ausgabepfad_Relativ).Name = "rb_Ausgabepfad_Relativ";
        ((System.Windows.Forms.Control)this.rb_Ausgabepfad_Relativ).Size = new System.Drawing.Size(82, 18);
        ((System.Windows.Forms.Control)this.rb_Ausgabepfad_Relativ).TabIndex = 10;
        ((System.Windows.Forms.Control)this.rb_Ausgabepfad_Relativ).Text = "Relativ mit \\";
        ((RadToggleButton)this.rb_Ausgabepfad_Relativ).ToggleState = ToggleState.On;
        ((RadControl)this.rb_Ausgabepfad_Relativ).ScreenTipNeeded += ((object sender, ScreenTipNeededEventArgs e) => {
            e.Delay = 100;
            RadOffice2007ScreenTipElement radOffice2007ScreenTipElement = new RadOffice2007ScreenTipElement();
            ((RadElement)radOffice2007ScreenTipElement.CaptionLabel).Margin = new System.Windows.Forms.Padding(3);
            radOffice2007ScreenTipElement.MainTextLabel.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            ((RadElement)radOffice2007ScreenTipElement.MainTextLabel).Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            ((RadElement)radOffice2007ScreenTipElement.MainTextLabel).Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            string text = "Für alle Dateiausgaben dient nur als relative Ausgabe des Dateinamens";
            ((RadItem)radOffice2007ScreenTipElement.CaptionLabel).Text = text;
            ((VisualElement)radOffice2007ScreenTipElement.CaptionLabel).Font = new System.Drawing.Font(((VisualElement)radOffice2007ScreenTipElement.CaptionLabel).Font, System.Drawing.FontStyle.Regular);
            ((RadItem)radOffice2007ScreenTipElement.MainTextLabel).Text = string.Empty;
            ((RadScreenTipElement)radOffice2007ScreenTipElement).EnableCustomSize = false;
            e.Item.ScreenTip = (RadScreenTipElement)radOffice2007ScreenTipElement;
       });
        ((System.Windows.Forms.Control)this.rb_Ausgabepfad_Absolut).Location = new System.Drawing.Point(102, 6);
        ((System.Windows.Forms.Control)this.rb_Ausgabepfad_Absolut).Name = "rb_Ausgabepfad_Absolut";
        ((System.Windows.Forms.Control)this.rb_Ausgabepfad_Absolut).Size = new System.Drawing.Size(82, 18);
        ((System.Windows.Forms.Control)this.rb_Ausgabepfad_Absolut).TabIndex = 11;
        ((System.Windows.Forms.Control)this.rb_Ausgabepfad_Absolut).Text = "Absolut + C:\\";
        ((RadControl)this.rb_Ausgabepfad_Absolut).ScreenTipNeeded += (rb_Ausgabepfad_Absolut_ScreenTipNeeded);
        tb_Ausgabepfad.Location = new System.Drawing.Point(17, 33);
        tb_Ausgabepfad.Multiline = true;
        tb_Ausgabepfad.Name = "tb_Ausgabepfad";
        ((RadElement)((RadControl)this.tb_Ausgabepfad).RootElement).StretchVertically = true;
        ((System.Windows.Forms.Control)tb_Ausgabepfad).Size = new System.Drawing.Size(266, 62);
        ((System.Windows.Forms.Control)tb_Ausgabepfad).TabIndex = 12;
        ((System.Windows.Forms.Control)this.tb_Ausgabepfad).TabStop = false;
        ((System.Windows.Forms.Control)this.radButton1).Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        ((System.Windows.Forms.Control)this.radButton1).Location = new System.Drawing.Point(283, 71);
        ((System.Windows.Forms.Control)this.radButton1).Name = "radButton1";
        ((System.Windows.Forms.Control)this.radButton1).Size = new System.Drawing.Size(56, 24);
        ((System.Windows.Forms.Control)this.radButton1).TabIndex = 13;
        ((System.Windows.Forms.Control)this.radButton1).Text = "Pfad";
        ((System.Windows.Forms.Control)this.radButton1).Click += delegate
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.ShowNewFolderButton = true;
            if (((RadToggleButton)this.rb_Ausgabepfad_Relativ).IsChecked)
            {
                folderBrowserDialog.SelectedPath = (Directory.Exists(((System.Windows.Forms.Control)this.tb_Ausgabepfad).Text) ? ((System.Windows.Forms.Control)this.tb_Ausgabepfad).Text : AppSettingsStore.GetDefaultDataFolder());
            }
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                ((System.Windows.Forms.Control)this.tb_Ausgabepfad).Text = folderBrowserDialog.SelectedPath;
            }
       };
        base.AcceptButton = (IButtonControl)radButton2;
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.CancelButton = (IButtonControl)cancelButton;
        ((System.Windows.Forms.Form)this).ClientSize = new System.Drawing.Size(342, 306);
        ((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)this.radPanel1);
        base.MinimizeBox = false;
        this.Name = "DatabaseSetupForm";
        base.RootElement.ApplyShapeToControl = true;
        ((System.Windows.Forms.Form)this).ShowIcon = false;
        ((System.Windows.Forms.Form)this).ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.CenterParent;
        ((System.Windows.Forms.Control)this).Text = "Optionen für Erstellung";
        base.ThemeName = StringTable.Get(2103600668);
        ((System.Windows.Forms.Form)this).Load += ((object sender, EventArgs e) => {
            ((System.Windows.Forms.Control)pa_Eingabe).Visible = false;
            ((System.Windows.Forms.Control)this).Size = new System.Drawing.Size(((System.Windows.Forms.Control)this).Width, ((System.Windows.Forms.Control)pa_Ausgabe).Height + 68);
            initialiseDialog();
        });
        ((System.ComponentModel.ISupportInitialize)this.radPanel1).EndInit();
        ((System.Windows.Forms.Control)this.radPanel1).ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)pa_Eingabe).EndInit();
        ((System.Windows.Forms.Control)pa_Eingabe).ResumeLayout(false);
        ((System.Windows.Forms.Control)pa_Eingabe).PerformLayout();
        ((System.ComponentModel.ISupportInitialize)cb_ArtDerExcel).EndInit();
        ((System.ComponentModel.ISupportInitialize)radLabel6).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.radPanel5).EndInit();
        ((System.Windows.Forms.Control)this.radPanel5).ResumeLayout(false);
        ((System.Windows.Forms.Control)this.radPanel5).PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.radPanel4).EndInit();
        ((System.Windows.Forms.Control)this.radPanel4).ResumeLayout(false);
        ((System.Windows.Forms.Control)this.radPanel4).PerformLayout();
        ((System.ComponentModel.ISupportInitialize)passwordTextBox).EndInit();
        ((System.ComponentModel.ISupportInitialize)radLabel4).EndInit();
        ((System.ComponentModel.ISupportInitialize)radTextBox2).EndInit();
        ((System.ComponentModel.ISupportInitialize)radLabel3).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.radRadioButton1).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.radRadioButton2).EndInit();
        ((System.ComponentModel.ISupportInitialize)radTextBox6).EndInit();
        ((System.ComponentModel.ISupportInitialize)radLabel5).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.radPanel2).EndInit();
        ((System.Windows.Forms.Control)this.radPanel2).ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)cancelButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)radButton2).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.pa_Ausgabe).EndInit();
        ((System.Windows.Forms.Control)this.pa_Ausgabe).ResumeLayout(false);
        ((System.Windows.Forms.Control)this.pa_Ausgabe).PerformLayout();
        ((System.ComponentModel.ISupportInitialize)rb_Ausgabepfad_Relativ).EndInit();
        ((System.ComponentModel.ISupportInitialize)rb_Ausgabepfad_Absolut).EndInit();
        ((System.ComponentModel.ISupportInitialize)radButton1).EndInit();
        ((System.ComponentModel.ISupportInitialize)tb_Ausgabepfad).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        ((System.Windows.Forms.Control)this).ResumeLayout(false);
    }
    private void doEssentialFunctionForCreate()
    {
        try
        {
            // Load sets this panel invisible, so after a normal show the else branch handles the
            // click.
            if (((System.Windows.Forms.Control)pa_Eingabe).Visible)
            {
                if (cb_ArtDerExcel.SelectedIndex == 0)
                {
                    AppSettingsStore.SetServerName("Erstelle_aus_Kodex");
                }
                else
                {
                    ((System.Windows.Forms.Control)this).Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // These setters change the in-memory store before the connection test; if the
                    // test fails, the LoadSettings call below restores the saved values.
                    AppSettingsStore.SetServerName("Erstelle_aus_Excel");
                    AppSettingsStore.SetTempFolder(((System.Windows.Forms.Control)radTextBox6).Text);
                    AppSettingsStore.SetServerPort(((System.Windows.Forms.Control)radTextBox2).Text);
                    AppSettingsStore.SetAccessCode(((System.Windows.Forms.Control)passwordTextBox).Text);
                    AppSettingsStore.SetAutoUpdate(((RadToggleButton)radRadioButton2).IsChecked);
                    IDatabase database = ProviderFactory.CreateProvider();
                    // Settings are persisted only when the provider reports a connection;
                    // otherwise the connection string is shown as the warning and the form stays
                    // open.
                    if (database.IsConnected())
                    {
                        AppSettingsStore.SaveSettings();
                    }
                    else
                    {
                        ((System.Windows.Forms.Control)this).Cursor = System.Windows.Forms.Cursors.Default;
                        AppSettingsStore.LoadSettings();
                        Notifier.ShowWarning(database.GetConnectionString());
                        return;
                    }
                }
            }
            else
            {
                // The radio button must match the text prefix. A path beginning with .\ is
                // accepted only with rb_Ausgabepfad_Absolut, and any other path only with
                // rb_Ausgabepfad_Relativ. For example, "C:\out" with Relativ checked fails both
                // tests and goes on to the existence check.
                if (((RadToggleButton)rb_Ausgabepfad_Relativ).IsChecked && ((System.Windows.Forms.Control)tb_Ausgabepfad).Text.StartsWith(".\\"))
                {
                    Notifier.ShowWarning("Sie haben noch einen relativen Pfad verwendet!, wechseln Sie bitte manuell auf den absoluten Pfad.\n Beim erneuten ausführen der Senkrecht-Erstellung wird dann wieder der absolute Pfad angezeigt");
                    return;
                }
                if (((RadToggleButton)rb_Ausgabepfad_Absolut).IsChecked && !((System.Windows.Forms.Control)tb_Ausgabepfad).Text.StartsWith(".\\"))
                {
                    Notifier.ShowWarning("Sie haben noch einen absoluten Pfad!, wechseln Sie bitte manuell auf den relativen Pfad.\n Beim erneuten ausführen der Senkrecht-Erstellung wird dann wieder der absolute Pfad angezeigt");
                    return;
                }
                // Rejects a folder that does not exist, so only an existing directory is stored as
                // the data folder.
                if (!Directory.Exists(((System.Windows.Forms.Control)tb_Ausgabepfad).Text))
                {
                    ((System.Windows.Forms.Control)this).Cursor = System.Windows.Forms.Cursors.Default;
                    Notifier.ShowWarning("Kein gültiger Pfad angegeben am angeforderten Speicherort.");
                    return;
                }
                // On a first start, a path for which IsNetworkPath is true is refused before
                // anything is saved.
                if (AppSettingsStore.GetStartupState() == AppSettingsStore.StartupState.FirstStart && AppSettingsStore.IsNetworkPath(((System.Windows.Forms.Control)tb_Ausgabepfad).Text))
                {
                    Notifier.ShowWarning("Der Ausgabepfad enthält bereits datenstämmige Ergebnisse, arbeiten Sie bitte mit einem leeren Ausgabepfad.");
                    return;
                }
                ((System.Windows.Forms.Control)this).Cursor = System.Windows.Forms.Cursors.WaitCursor;
                AppSettingsStore.SetDataFolder(((System.Windows.Forms.Control)tb_Ausgabepfad).Text);
                AppSettingsStore.SaveSettings();
            }
            // Reached after either branch succeeds; the main form reloads its records from the
            // newly saved settings.
            instIxbrlObj.ReloadRecords();
            ((System.Windows.Forms.Control)this).Cursor = System.Windows.Forms.Cursors.Default;
            Notifier.ShowInfo("Das PEP-Controlling Instant iXBRL Tool\n\nDie Erstellung der Datei wurde fehlerfrei abgeschlossen.");
            ((System.Windows.Forms.Form)this).Close();
        }
        catch (System.Exception exception)
        {
            ((System.Windows.Forms.Control)this).Cursor = System.Windows.Forms.Cursors.Default;
            // A failure here can come after SaveSettings, for example from ReloadRecords;
            // LoadSettings then reloads whatever is stored and drops values that were set but not
            // saved.
            Notifier.ShowError(exception);
            AppSettingsStore.LoadSettings();
        }
        ((System.Windows.Forms.Control)this).Cursor = System.Windows.Forms.Cursors.Default;
    }

    private void cb_ArtDerExcel_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
    {
        // Enabled only for index 1, the Excel item; index 0 or no selection (-1) disables the
        // connection fields.
        radPanel5.Enabled = cb_ArtDerExcel.SelectedIndex > 0;
    }
    private void initialiseDialog()
    {
        if (((System.Windows.Forms.Control)pa_Eingabe).Visible)
        {
            // A stored Kodex server name selects item 0 and leaves the connection fields disabled
            // and empty.
            if (AppSettingsStore.GetServerName() == "Erstelle_aus_Kodex")
            {
                cb_ArtDerExcel.SelectedIndex = 0;
                radPanel5.Enabled = false;
                return;
            }
            else
            {
                cb_ArtDerExcel.SelectedIndex = 1;
                cb_ArtDerExcel.SelectedIndex = 1;
                radPanel5.Enabled = true;
                ((System.Windows.Forms.Control)radTextBox6).Text = AppSettingsStore.GetTempFolder();
                // When AutoUpdate is true, radRadioButton2 is checked, and its toggle handler
                // disables radPanel4, so the file name and password stay unfilled.
                if (AppSettingsStore.GetAutoUpdate())
                {
                    ((RadToggleButton)radRadioButton2).IsChecked = true;
                    return;
                }
                else
                {
                    ((RadToggleButton)radRadioButton1).IsChecked = true;
                    ((System.Windows.Forms.Control)radTextBox2).Text = AppSettingsStore.GetServerPort();
                    ((System.Windows.Forms.Control)passwordTextBox).Text = AppSettingsStore.GetAccessCode();
                    return;
                }

            }
        }
        else
        {
            ((System.Windows.Forms.Control)tb_Ausgabepfad).Text = AppSettingsStore.GetDataFolder();
            // This pairing mirrors the prefix check in doEssentialFunctionForCreate, so an
            // unchanged stored path passes it.
            if (AppSettingsStore.GetDataFolder().StartsWith(".\\"))
            {
                rb_Ausgabepfad_Absolut.IsChecked = true;
                return;
            }
            else
            {
                rb_Ausgabepfad_Relativ.IsChecked = true;
                return;
            }
        }
    }

    /// <summary>
    /// Builds the hover tip for rb_Ausgabepfad_Absolut the same way as the inline tip for
    /// rb_Ausgabepfad_Relativ: the text goes in the caption label in regular weight, and the main
    /// label is left empty.
    /// </summary>
    private void rb_Ausgabepfad_Absolut_ScreenTipNeeded(object sender, ScreenTipNeededEventArgs e)
    {
        e.Delay = 100;
        RadOffice2007ScreenTipElement radOffice2007ScreenTipElement = new RadOffice2007ScreenTipElement();
        ((RadElement)radOffice2007ScreenTipElement.CaptionLabel).Margin = new System.Windows.Forms.Padding(3);
        radOffice2007ScreenTipElement.MainTextLabel.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        ((RadElement)radOffice2007ScreenTipElement.MainTextLabel).Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
        ((RadElement)radOffice2007ScreenTipElement.MainTextLabel).Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
        string text = "Verwendung mit Absolutem Pfad mit Laufwerkszuordnung (notwendig bei Netzlaufwerken, ansonsten nicht erforderlich)";
        ((RadItem)radOffice2007ScreenTipElement.CaptionLabel).Text = text;
        ((VisualElement)radOffice2007ScreenTipElement.CaptionLabel).Font = new System.Drawing.Font(((VisualElement)radOffice2007ScreenTipElement.CaptionLabel).Font, System.Drawing.FontStyle.Regular);
        ((RadItem)radOffice2007ScreenTipElement.MainTextLabel).Text = string.Empty;
        ((RadScreenTipElement)radOffice2007ScreenTipElement).EnableCustomSize = false;
        e.Item.ScreenTip = (RadScreenTipElement)radOffice2007ScreenTipElement;

    }

}
