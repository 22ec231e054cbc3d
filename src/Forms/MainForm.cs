/*
 * Shows a themed window with three buttons: one builds a workbook through ReportBuilder2 with the
 * template schema path, one runs Helpers.RunStartupCommands, and one constructs a DatabaseMigrator
 * with two empty strings. The constructor lays out the controls first and then sets the log
 * folder.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed class MainForm : RadForm
{
    private System.ComponentModel.IContainer components;
    private RadButton buildReportButton;
    private RadButton runStartupButton;
    private RadButton migrateButton;

    public MainForm() {
        this.InitializeComponent();
        // Points the log folder at the path that GetExportFolderPath returns, so logs and exports
        // share one folder.
        AppSettingsStore.SetLogFolder(AppSettingsStore.GetExportFolderPath());
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        buildReportButton = new RadButton();
        runStartupButton = new RadButton();
        migrateButton = new RadButton();
        ((System.ComponentModel.ISupportInitialize)(buildReportButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(runStartupButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(migrateButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        SuspendLayout();
        // buildReportButton
        buildReportButton.Location = new System.Drawing.Point(76, 29);
        buildReportButton.Name = StringTable.ku(2103600759);
        buildReportButton.Size = new System.Drawing.Size(130, 24);
        buildReportButton.TabIndex = 0;
        buildReportButton.Text = StringTable.ku(2103600704);
        buildReportButton.Click += new EventHandler(OnBuildReportClick);
        // runStartupButton
        runStartupButton.Location = new System.Drawing.Point(76, 78);
        runStartupButton.Name = StringTable.ku(2103600731);
        runStartupButton.Size = new System.Drawing.Size(130, 24);
        runStartupButton.TabIndex = 1;
        runStartupButton.Text = StringTable.ku(2103600804);
        runStartupButton.Click += new EventHandler(OnRunStartupClick);
        // migrateButton
        migrateButton.Location = new System.Drawing.Point(76, 131);
        migrateButton.Name = StringTable.ku(2103600831);
        migrateButton.Size = new System.Drawing.Size(130, 24);
        migrateButton.TabIndex = 2;
        migrateButton.Text = StringTable.ku(2103600782);
        migrateButton.Click += new EventHandler((object sender, EventArgs e) => {
            new DatabaseMigrator(string.Empty, string.Empty);
        });
        // MainForm
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(298, 279);
        Controls.Add(migrateButton);
        Controls.Add(runStartupButton);
        Controls.Add(buildReportButton);
        Name = StringTable.ku(2103600874);
        RootElement.ApplyShapeToControl = true;
        Text = StringTable.ku(2103600874);
        ThemeName = StringTable.ku(2103600668);
        ((System.ComponentModel.ISupportInitialize)(buildReportButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(runStartupButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(migrateButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        ResumeLayout(false);
    }

    private void OnBuildReportClick(object sender, EventArgs e) {
        ReportBuilder2 builder = new ReportBuilder2(StringTable.ku(2103600886), AppSettingsStore.GetTemplateSchemaPath(), true);
        builder.BuildWorkbook();
    }

    private void OnRunStartupClick(object sender, EventArgs e) {
        Helpers.RunStartupCommands();
    }
}
