/*
 * Lists XBRL entries read from a zip archive in a tree, then either adds the selected entry to the
 * company library or exports it as a .xbrl file. LoadTree must run before the form is shown: it
 * stores the source and mode, extracts a table through ZipBackup and fills the tree via FillTree.
 * The Load handler then sets the captions from mode. OkButton_Click branches on mode: "Library"
 * opens the extracted database at TempFilePath, checks the library for a duplicate and copies the
 * file into place, while any other mode compresses the file named in the selected node's Tag.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed class BackupRestoreForm : RadForm {
   OleDbConnection connection;
   bool isModified;
   System.ComponentModel.IContainer components;
   Telerik.WinControls.UI.RadButton radButton1;
   Telerik.WinControls.UI.RadButton radButton2;
   Telerik.WinControls.UI.RadPanel radPanel1;
   Telerik.WinControls.UI.RadTreeView radTreeView1;
   Telerik.WinControls.UI.RadPanel radPanel2;
   Telerik.WinControls.UI.RadRadioButton radRadioButton4;
   Telerik.WinControls.UI.RadRadioButton radRadioButton3;
   Telerik.WinControls.UI.RadLabel radLabel1;
   System.Windows.Forms.Panel panel1;
   Telerik.WinControls.UI.RadRadioButton radRadioButton2;
   Telerik.WinControls.UI.RadRadioButton radRadioButton1;

   /// <summary>
   /// One dialog instance is reused for every duplicate prompt this form shows.
   /// </summary>
   ConfirmDialog confirmDialog = new ConfirmDialog();
   DataSet dataSet = new DataSet();
   DataTable xbrlTable = new DataTable();
   DataTable treeTable = new DataTable();
   string fileName = string.Empty;
   string sourcePath = string.Empty;
   string folderPath = string.Empty;
   string selectedName = string.Empty;
   string instancePath = string.Empty;
   string message = string.Empty;
   string newName = string.Empty;
   string mode = string.Empty;
   /// <summary>
   /// LoadTree fills this in Library mode through the out parameter. OkButton_Click copies from it
   /// and then deletes it.
   /// </summary>
   public string TempFilePath = string.Empty;

   public BackupRestoreForm() { 
      InitializeComponent(); 
   }
   public void LoadTree(string source, string loadMode) {
      // The name holds only the day (ddMMyyyy), so every load on the same day targets the same
      // file.
      string tempDatabasePath = Path.GetTempPath() + "XBRL" + DateTime.Now.ToString("ddMMyyyy") + ".mdb";

      radTreeView1.Nodes.Clear();
      sourcePath = source;
      mode = loadMode;

      if(loadMode == "Library") {
         // Because of the day-only name, a copy from an earlier load is removed before extraction
         // writes a new one.
         if(File.Exists(tempDatabasePath)) File.Delete(tempDatabasePath);
         treeTable = ZipBackup.LoadDataTableFromZip(source, tempDatabasePath, out TempFilePath, loadMode);
      }
      else {
         // Modes other than "Library" pass an empty target path and receive the extracted path in
         // instancePath instead of TempFilePath.
         treeTable = ZipBackup.LoadDataTableFromZip(source, string.Empty, out instancePath, loadMode);
      }

      // A null or empty table leaves the tree empty. OkButton_Click then does nothing, since it
      // requires at least one node.
      if(treeTable != null && treeTable.Rows.Count > 0) {
         FillTree(treeTable);
      }
   }

   void CancelButton_Click(object sender, EventArgs e) {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
   }

   void OkButton_Click(object sender, EventArgs e) {
      try {
         if(radTreeView1.Nodes.Count > 0) {
            this.Cursor = Cursors.WaitCursor;

            // Library import: the extracted .mdb must hold the queried table, and the selected
            // node is matched against the company library.
            if(mode == "Library") {
               DataTable libraryTable = SqlEscaper.LoadCompanyLibrary();
               this.Cursor = Cursors.WaitCursor;

               string query = "SELECT * FROM " + AppSettingsStore.GetHelpUrl();
               // Opens the extracted Access database with the Jet 4.0 OLE DB provider.
               IDatabase database = ProviderFactory.CreateProvider(@"Data Source = " + TempFilePath + "; Provider=Microsoft.Jet.OLEDB.4.0");
               DataTable deiTable = database.QueryTable(query);

               if(deiTable == null) {
                  Notifier.ShowWarning("XBRL is not in standard format");
                  this.Close();
                  return;
               }

               RadTreeNode selectedNode = radTreeView1.SelectedNode;
               if(selectedNode == null) { Notifier.ShowWarning("Please select any XBRL from list!"); return; }

               bool saved = false;

               // Defaults to OK, so when no duplicate prompt is shown the entry is saved as new
               // under its own name.
               DialogResult result = DialogResult.OK;
               // A library row counts as a duplicate when it matches both the node text and the
               // node Tag, with both values escaped for the filter expression.
               DataRow[] existingRows = libraryTable.Select("na9c0e051a6305473 = '" + SqlEscaper.Escape(selectedNode.Text)
                       + "' AND na7027c4579a19898 = '" + SqlEscaper.Escape(ValueConverter.bpf(selectedNode.Tag)) + "'");

               // The prompt appears only when ValueConverter.box(Tag) is false and at least one
               // matching row exists.
               if(!ValueConverter.box(selectedNode.Tag) && existingRows.Length > 0) {
                  string confirmMessage = "Library already contains " + selectedNode.Text + ". Do you want to replace this XBRL?";

                  confirmDialog.SetMessage(confirmMessage);

                  confirmDialog.SetMode(0);

                  result = confirmDialog.ShowDialog();
               }
               if(result == DialogResult.Abort) {
                  this.Cursor = Cursors.Default;
                  Notifier.ShowWarning("The Selected XBRL is not added to library.");

                  this.Cursor = Cursors.Default;
                  return;
               }
               else if(result == DialogResult.Yes) {
                  // Yes replaces the file at the path stored in the first matching row.
                  string libraryPath = ValueConverter.bpf(existingRows[0][StringTable.ku(2103445992)]);
                  // The old file is deleted only after CreateZipBackup reports success. On failure
                  // nothing is overwritten.
                  if(ZipBackup.CreateZipBackup(libraryPath)) {
                     try {
                        File.Delete(libraryPath);
                        File.Copy(TempFilePath, libraryPath);

                        this.Cursor = Cursors.Default;

                        saved = true;
                        Notifier.ShowInfo("Selected XBRL is updated to '" + ValueConverter.bpf(selectedNode.Value) + "' successfully!");

                     }
                     catch(Exception ex1) {
                        Notifier.ShowError(ex1);
                     }
                  }
                  else {
                     Notifier.ShowWarning("There are some issues, please confirm your permission to save XBRL.");
                  }
               }
               else if(result == DialogResult.No) {
                  // No keeps both copies under a numbered name. If "Alpha" is taken, the loop
                  // tries "Alpha(1)", then "Alpha(2)", stopping at the first free one.
                  newName = ValueConverter.bpf(selectedNode.Text);
                  int counter = 0;
                  // Uniqueness is checked only against rows whose nfdcbb4f4225578da column is
                  // False.
                  while(libraryTable.Select("na9c0e051a6305473 = '" + SqlEscaper.Escape(newName) + "' AND nfdcbb4f4225578da = False").Length > 0) {
                     newName = ValueConverter.bpf(selectedNode.Text) + "(" + (++counter) + ")";
                  }
                  try {
                     // This insert targets the extracted temp database, not the library table.
                     database.ExecuteCommand("Insert into Dei(tName, IsVisible) Values(" + ValueConverter.bpg(newName) + ", " + ValueConverter.bpg(selectedNode.Text) + ")");

                     string targetFolder = SqlEscaper.CompanyFolder(newName, ValueConverter.bpf(selectedNode.Tag));
                     System.IO.Directory.CreateDirectory(targetFolder);
                     File.Copy(TempFilePath, Path.Combine(targetFolder, AppSettingsStore.GetCompanyDatabaseName()));

                     this.Cursor = Cursors.Default;

                     saved = true;
                     Notifier.ShowInfo("Selected XBRL is saved to '" + ValueConverter.bpf(selectedNode.Text) + "' successfully! (Renamed to " + newName + " because XBRL has unique Label and Type.)");
                  }
                  catch(Exception ex1) {
                     Notifier.ShowError(ex1);
                  }
               }
               else if(result == DialogResult.OK) {
                  try {
                     string targetFolder = SqlEscaper.CompanyFolder(selectedNode.Text, ValueConverter.bpf(selectedNode.Tag));
                     System.IO.Directory.CreateDirectory(targetFolder);
                     File.Copy(TempFilePath, Path.Combine(targetFolder, AppSettingsStore.GetCompanyDatabaseName()));

                     this.Cursor = Cursors.Default;

                     saved = true;
                     Notifier.ShowInfo("Selected XBRL is saved to '" + ValueConverter.bpf(selectedNode.Value) + "' successfully!");
                  }
                  catch(Exception ex1) {
                     Notifier.ShowError(ex1);
                  }
               }
               this.Cursor = Cursors.Default;

               // Runs after every save path, whether it succeeded or not. A failed delete is
               // ignored so the outcome message stands.
               try { File.Delete(TempFilePath); }
               catch { }

               // The form closes with Yes only on success. Otherwise it stays open.
               if(saved) {
                  this.DialogResult = DialogResult.Yes;
                  this.Close();
               }
            }
            else {
               // Export path: the file named by the node Tag, which is the InstanceFile column in
               // this mode, is compressed to the chosen target.
               RadTreeNode node = radTreeView1.SelectedNode;

               if(node == null) {
                  Notifier.ShowWarning("Please select any XBRL from list!");
                  return;
               }

               SaveFileDialog objSFD = new SaveFileDialog();
               objSFD.Title = "Export XBRL";
               objSFD.DefaultExt = ".xbrl";
               objSFD.Filter = "XBRL file (*.xbrl)|*.xbrl";
               // The default name is a timestamp (yyyyMMddHHmmssffffff) on the Desktop, so
               // repeated exports do not collide.
               objSFD.FileName = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\XBRL" + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".xbrl";

               if(objSFD.ShowDialog() == DialogResult.OK) {
                  if(ZipBackup.CompressFile(ValueConverter.bpf(node.Tag), objSFD.FileName)) {
                     Notifier.ShowInfo("Selelcted XBRL is exported successfully!");
                  }
                  else {
                     Notifier.ShowWarning("XBRL cannot be exported, please try again!");
                  }
                  // Closes after either outcome. Cancelling the save dialog leaves the form open.
                  this.Close();
               }
            }
            // Not reached by the early returns above, which reset the cursor themselves where
            // needed.
            this.Cursor = Cursors.Default;
         }
      }
      catch(Exception ex) {
         // Any exception in either branch resets the cursor before reporting, so the wait cursor
         // is never left on.
         this.Cursor = Cursors.Default;
         Notifier.ShowError(ex);
      }
   }

   /// <summary>
   /// Builds one flat root node per row: Text from DEI_Type, Value from ProRata_Key, Name from
   /// Fk_Dei_DeiId. Tag holds the file column that matches the current mode.
   /// </summary>
   void FillTree(DataTable dt) {
      for(int i = 0; i < dt.Rows.Count; i++) {
         RadTreeNode nodeI = new RadTreeNode(ValueConverter.bpf(dt.Rows[i]["DEI_Type"]));
         nodeI.Value = ValueConverter.bpf(dt.Rows[i]["ProRata_Key"]);
         nodeI.Name = ValueConverter.bpf(dt.Rows[i]["Fk_Dei_DeiId"]);
         if(mode == "Library") {
            nodeI.Tag = ValueConverter.bpf(dt.Rows[i]["InstanceFileName"]);
         }
         else {
            nodeI.Tag = ValueConverter.bpf(dt.Rows[i]["InstanceFile"]);
         }

         radTreeView1.Nodes.Add(nodeI);
      }
   }

   /// <summary>
   /// Only an empty mode gets the "Open" captions. Every non-empty mode, "Library" included, gets
   /// the export captions.
   /// </summary>
   void BackupRestoreForm_Load(object sender, EventArgs e) {
      if(mode == string.Empty) {
         this.Text = "Open XBRL Library";
         radButton1.Text = "Open";
         radPanel1.Text = "Select XBRL";
         radRadioButton3.Text = StringTable.ku(2103446408);
         radLabel1.Text = "From Import Location";
      }
      else {
         this.Text = "Export XBRL";
         radButton1.Text = "Export";
         radPanel1.Text = "Location to Export";
         radRadioButton3.Text = "Select XBRL from Local Machine Drive";
         radLabel1.Text = "Select Export Location";
      }

      // This radio button is set invisible in InitializeComponent, so this selection is not
      // visible to the user.
      radRadioButton4.IsChecked = true;

      // The tree holds only root nodes, so expanding has no visible effect on its contents.
      radTreeView1.ExpandAll();
   }

   /// <summary>
   /// Disposes designer-created components before the base form releases its own resources.
   /// </summary>
   protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
         components.Dispose();
      }
      base.Dispose(disposing);
   }

   #region Windows Forms Designer generated code

   /// <summary>
   /// Required method for Designer support - do not modify
   /// the contents of this method with the code editor.
   /// </summary>
   void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupRestoreForm));
      radButton1 = new Telerik.WinControls.UI.RadButton();
      radButton2 = new Telerik.WinControls.UI.RadButton();
      radPanel1 = new Telerik.WinControls.UI.RadPanel();
      radTreeView1 = new Telerik.WinControls.UI.RadTreeView();
      radPanel2 = new Telerik.WinControls.UI.RadPanel();
      panel1 = new System.Windows.Forms.Panel();
      radRadioButton2 = new Telerik.WinControls.UI.RadRadioButton();
      radRadioButton1 = new Telerik.WinControls.UI.RadRadioButton();
      radLabel1 = new Telerik.WinControls.UI.RadLabel();
      radRadioButton4 = new Telerik.WinControls.UI.RadRadioButton();
      radRadioButton3 = new Telerik.WinControls.UI.RadRadioButton();
      ((System.ComponentModel.ISupportInitialize)(this.radButton1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radButton2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
      this.radPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.radTreeView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).BeginInit();
      this.radPanel2.SuspendLayout();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.radRadioButton2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radRadioButton1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radRadioButton4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radRadioButton3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // radButton1
      // 
      this.radButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.radButton1.Location = new System.Drawing.Point(379, 3);
      this.radButton1.Name = "radButton1";
      this.radButton1.Size = new System.Drawing.Size(100, 24);
      this.radButton1.TabIndex = 1;
      this.radButton1.Click += new System.EventHandler(this.OkButton_Click);
      // 
      // radButton2
      // 
      this.radButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.radButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.radButton2.Location = new System.Drawing.Point(484, 3);
      this.radButton2.Name = "radButton2";
      this.radButton2.Size = new System.Drawing.Size(100, 24);
      this.radButton2.TabIndex = 2;
      this.radButton2.Text = "Cancel";
      this.radButton2.Click += new System.EventHandler(this.CancelButton_Click);
      // 
      // radPanel1
      // 
      this.radPanel1.Controls.Add(this.radButton1);
      this.radPanel1.Controls.Add(this.radButton2);
      this.radPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.radPanel1.Location = new System.Drawing.Point(0, 292);
      this.radPanel1.Name = "radPanel1";
      this.radPanel1.Size = new System.Drawing.Size(589, 30);
      this.radPanel1.TabIndex = 9;
      // 
      // radTreeView1
      // 
      this.radTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.radTreeView1.Location = new System.Drawing.Point(0, 4);
      this.radTreeView1.Name = "radTreeView1";
      this.radTreeView1.Size = new System.Drawing.Size(589, 288);
      this.radTreeView1.SpacingBetweenNodes = -1;
      this.radTreeView1.TabIndex = 11;
      this.radTreeView1.Text = StringTable.ku(2103604855);
      // 
      // radTreeView2
      // 
      this.radPanel2.Controls.Add(this.panel1);
      this.radPanel2.Controls.Add(this.radLabel1);
      this.radPanel2.Controls.Add(this.radRadioButton4);
      this.radPanel2.Controls.Add(this.radRadioButton3);
      this.radPanel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.radPanel2.Location = new System.Drawing.Point(0, 0);
      this.radPanel2.Name = "radTreeView2";
      this.radPanel2.Size = new System.Drawing.Size(589, 4);
      this.radPanel2.TabIndex = 12;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.radRadioButton2);
      this.panel1.Controls.Add(this.radRadioButton1);
      this.panel1.Location = new System.Drawing.Point(226, 27);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(361, 20);
      this.panel1.TabIndex = 12;
      this.panel1.Visible = false;
      // 
      // radRadioButton2
      // 
      this.radRadioButton2.Location = new System.Drawing.Point(279, 1);
      this.radRadioButton2.Name = "radRadioButton2";
      this.radRadioButton2.Size = new System.Drawing.Size(80, 18);
      this.radRadioButton2.TabIndex = 3;
      this.radRadioButton2.Text = "From Library";
      // 
      // radRadioButton1
      // 
      this.radRadioButton1.Location = new System.Drawing.Point(205, 1);
      this.radRadioButton1.Name = "radRadioButton1";
      this.radRadioButton1.Size = new System.Drawing.Size(73, 18);
      this.radRadioButton1.TabIndex = 2;
      this.radRadioButton1.Text = "Multiple XBRL";
      // 
      // radLabel1
      // 
      this.radLabel1.Location = new System.Drawing.Point(4, 27);
      this.radLabel1.Name = "radLabel1";
      // 
      // 
      // 
      this.radLabel1.RootElement.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
      this.radLabel1.Size = new System.Drawing.Size(2, 2);
      this.radLabel1.TabIndex = 11;
      // 
      // radRadioButton4
      // 
      this.radRadioButton4.Location = new System.Drawing.Point(240, 6);
      this.radRadioButton4.Name = "radRadioButton4";
      this.radRadioButton4.Size = new System.Drawing.Size(110, 18);
      this.radRadioButton4.TabIndex = 1;
      this.radRadioButton4.Text = "Local Machine Drive";
      this.radRadioButton4.Visible = false;
      // 
      // radRadioButton3
      // 
      this.radRadioButton3.Location = new System.Drawing.Point(6, 6);
      this.radRadioButton3.Name = "radRadioButton3";
      this.radRadioButton3.Size = new System.Drawing.Size(213, 18);
      this.radRadioButton3.TabIndex = 0;
      this.radRadioButton3.Text = "Select XBRL from Local Machine Drive";
      this.radRadioButton3.Visible = false;
      // 
      // BackupRestoreForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(589, 322);
      this.ControlBox = false;
      this.Controls.Add(this.radTreeView1);
      this.Controls.Add(this.radPanel2);
      this.Controls.Add(this.radPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.Name = "nec4dbed3970f5238da2e18f0";
      // 
      // 
      // 
      this.RootElement.ApplyShapeToControl = true;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Export XBRL";
      this.ThemeName = "ControlDefault";
      this.Load += new System.EventHandler(this.BackupRestoreForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.radButton1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radButton2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
      this.radPanel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.radTreeView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).EndInit();
      this.radPanel2.ResumeLayout(false);
      this.radPanel2.PerformLayout();
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.radRadioButton2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radRadioButton1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radRadioButton4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radRadioButton3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

   }

   #endregion
}
