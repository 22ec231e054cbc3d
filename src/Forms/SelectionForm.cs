/*
 * Two borderless dialogs that work with the editor form passed to them. SelectionForm fills a tree
 * with one checked node per depth-0 row of the editor's ItemTable and lets the user keep every
 * table or tick a subset. On OK it writes the chosen names, the combo's Decimals value and an
 * editing flag back into the editor, and runs a database update first when all tables are kept.
 * ProcessHostForm shows a loading panel, waits three seconds on a background worker, then starts
 * this executable again with /create arguments. It embeds that child's main window in the open
 * form named Main and stores the child's process id in AppSettingsStore.GlobalCounter.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed class SelectionForm : RadForm
{
	private IContainer components;
	private RadPanel RadPanel1;
	private RadLabel lblMessage;
	private RadButton btnCancel;
	private RadButton btnOk;
	private RadPanel RadPanel2;
	private RadDropDownList cboDecimals;
	private RadRadioButton rdoAllTables;
	private RadRadioButton rdoTickedTables;
	/// <summary>
	/// Editor form that supplies ItemTable for the tree and receives selectedTables, decimalPlaces,
	/// applyToAllTables and IsEditing when OK is pressed.
	/// </summary>
	private XbrlEditorForm m_Main;
	private string m_ReportId = string.Empty;
	private RadTreeView trvTables;

	public SelectionForm(DataTable dtbl, string reportId, XbrlEditorForm main)
	{
		InitializeComponent();
		this.m_Main = main;
		this.m_ReportId = reportId;
		// The display and value members are set before DataSource so that binding picks up
		// PrecisionName for the text and Decimals for each item's Value. OK later converts that
		// Value to an integer.
		this.cboDecimals.DisplayMember = "PrecisionName";
		this.cboDecimals.ValueMember = "Decimals";
		this.cboDecimals.DataSource = dtbl;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Besides building the controls, this wires Load and OK to inline handlers. Load clears the
	/// tree, which removes the designer's Select All node, and adds a checked node per ItemTable
	/// row whose Depth formats as "0". Each node takes its Text from Label and its Name from
	/// GroupName. In all-tables mode OK asks for confirmation, then runs an update, and
	/// selectedTables stays empty. Otherwise it joins the Names of the checked nodes, so checked A
	/// and C with B unchecked gives "A,C," and then "A,C" after the trailing comma is trimmed.
	/// </summary>
	private void InitializeComponent()
	{
		RadTreeNode radTreeNode = new RadTreeNode();
		this.RadPanel1 = new RadPanel();
		this.trvTables = new RadTreeView();
		this.rdoTickedTables = new RadRadioButton();
		this.rdoAllTables = new RadRadioButton();
		this.lblMessage = new RadLabel();
		this.cboDecimals = new RadDropDownList();
		this.RadPanel2 = new RadPanel();
		this.btnCancel = new RadButton();
		this.btnOk = new RadButton();
		((ISupportInitialize)this.RadPanel1).BeginInit();
		this.RadPanel1.SuspendLayout();
		((ISupportInitialize)this.trvTables).BeginInit();
		((ISupportInitialize)this.rdoTickedTables).BeginInit();
		((ISupportInitialize)this.rdoAllTables).BeginInit();
		((ISupportInitialize)this.lblMessage).BeginInit();
		((ISupportInitialize)this.cboDecimals).BeginInit();
		((ISupportInitialize)this.RadPanel2).BeginInit();
		this.RadPanel2.SuspendLayout();
		((ISupportInitialize)this.btnCancel).BeginInit();
		((ISupportInitialize)this.btnOk).BeginInit();
		((ISupportInitialize)this).BeginInit();
		SuspendLayout();
		this.RadPanel1.Controls.Add(this.trvTables);
		this.RadPanel1.Controls.Add(this.rdoTickedTables);
		this.RadPanel1.Controls.Add(this.rdoAllTables);
		this.RadPanel1.Controls.Add(this.lblMessage);
		this.RadPanel1.Controls.Add(this.cboDecimals);
		this.RadPanel1.Dock = DockStyle.Fill;
		this.RadPanel1.Location = new Point(0, 0);
		this.RadPanel1.Name = "RadPanel1";
		this.RadPanel1.Size = new Size(617, 264);
		this.RadPanel1.TabIndex = 0;
		this.trvTables.BackColor = Color.FromArgb(191, 219, 255);
		this.trvTables.CheckBoxes = true;
		this.trvTables.Cursor = Cursors.Default;
		this.trvTables.Font = new Font("Arial Narrow", 8.25f);
		this.trvTables.ForeColor = Color.Black;
		this.trvTables.Location = new Point(25, 36);
		this.trvTables.Name = "trv";
		radTreeNode.CheckType = CheckType.CheckBox;
		radTreeNode.Name = "Select All";
		radTreeNode.Text = "Select All";
		this.trvTables.Nodes.AddRange(new RadTreeNode[] { radTreeNode });
		this.trvTables.RightToLeft = RightToLeft.No;
		this.trvTables.RootElement.ForeColor = Color.Black;
		this.trvTables.ShowExpandCollapse = false;
		this.trvTables.ShowRootLines = false;
		this.trvTables.Size = new Size(555, 119);
		this.trvTables.SpacingBetweenNodes = -1;
		this.trvTables.TabIndex = 4;
		this.trvTables.Text = "Select Parameters to Save";
		this.rdoTickedTables.Location = new Point(195, 11);
		this.rdoTickedTables.Name = "rdoOverrideAddin";
		this.rdoTickedTables.Size = new Size(172, 18);
		this.rdoTickedTables.TabIndex = 3;
		this.rdoTickedTables.Text = "Override Existing Add-in";
		this.rdoTickedTables.Click += rdoTickedTables_Click;
		this.rdoAllTables.Location = new Point(44, 11);
		this.rdoAllTables.Name = "rdoSaveAsNewAddin";
		this.rdoAllTables.Size = new Size(137, 18);
		this.rdoAllTables.TabIndex = 2;
		this.rdoAllTables.Text = "Save As New Add-in";
		this.rdoAllTables.Click += rdoAllTables_Click;
		this.lblMessage.BackColor = Color.Transparent;
		this.lblMessage.Location = new Point(49, 165);
		this.lblMessage.Name = "lblMessage";
		this.lblMessage.Size = new Size(238, 18);
		this.lblMessage.TabIndex = 1;
		this.lblMessage.Text = "What add-in you want to save the parameter settings";
		this.cboDecimals.DropDownAnimationEnabled = true;
		this.cboDecimals.DropDownStyle = RadDropDownStyle.DropDownList;
		this.cboDecimals.Location = new Point(72, 189);
		this.cboDecimals.Name = "cboAddinLists";
		this.cboDecimals.ShowImageInEditorArea = true;
		this.cboDecimals.Size = new Size(200, 20);
		this.cboDecimals.TabIndex = 0;
		this.cboDecimals.Text = "cboAddinLists";
		this.RadPanel2.Controls.Add(this.btnCancel);
		this.RadPanel2.Controls.Add(this.btnOk);
		this.RadPanel2.Dock = DockStyle.Bottom;
		this.RadPanel2.Location = new Point(0, 264);
		this.RadPanel2.Name = "RadPanel2";
		this.RadPanel2.Size = new Size(617, 30);
		this.RadPanel2.TabIndex = 1;
		this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.btnCancel.DialogResult = DialogResult.Cancel;
		this.btnCancel.Location = new Point(548, 3);
		this.btnCancel.Name = "btnSubmit";
		this.btnCancel.Size = new Size(66, 24);
		this.btnCancel.TabIndex = 1;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.Click += btnCancel_Click;
		this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.btnOk.Location = new Point(436, 3);
		this.btnOk.Name = "btnOk";
		this.btnOk.Size = new Size(108, 24);
		this.btnOk.TabIndex = 0;
		this.btnOk.Text = "OK";
		this.btnOk.Click += delegate(object sender, EventArgs e)
		{
			string text = string.Empty;
			this.Cursor = Cursors.WaitCursor;
			if (this.rdoAllTables.IsChecked)
			{
				if (Notifier.MsgPrompt("Are you sure you want to overwrite the selected add-in?") != DialogResult.Yes)
				{
					return;
				}
				this.m_Main.applyToAllTables = true;
				string sqlRun = "update " + ValueConverter.ToInteger(this.cboDecimals.SelectedItem.Value) + " set params = '" + (this.m_ReportId ?? string.Empty).Replace("'", "''") + "'";
				IDatabase database = ProviderFactory.CreateProvider();
				database.ExecuteCommand(sqlRun);
			}
			else
			{
				int i;
				for (i = 0; i < this.trvTables.Nodes.Count; i++)
				{
					if (this.trvTables.Nodes[i].Checked)
					{
						text = text + this.trvTables.Nodes[i].Name + ",";
					}
				}
				this.m_Main.applyToAllTables = false;
			}
			this.m_Main.selectedTables = text.TrimEnd(',');
			this.m_Main.decimalPlaces = ValueConverter.ToInteger(this.cboDecimals.SelectedItem.Value);
			this.m_Main.ApplyStatusToRows(ValueConverter.ToInteger(this.cboDecimals.SelectedItem.Value));
			this.m_Main.IsEditing = true;
			this.Cursor = Cursors.Default;
			this.Close();
		};
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.CancelButton = this.btnCancel;
		base.ClientSize = new Size(617, 294);
		base.Controls.Add(this.RadPanel1);
		base.Controls.Add(this.RadPanel2);
		base.FormBorderStyle = FormBorderStyle.None;
		base.Name = "RadForm1";
		this.RootElement.ApplyShapeToControl = true;
		base.ShowInTaskbar = false;
		base.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "RadForm1";
		this.ThemeName = "ControlDefault";
		base.Load += delegate(object sender, EventArgs e)
		{
			this.trvTables.Nodes.Clear();
			this.trvTables.FullRowSelect = true;
			RadTreeNode radTreeNode2 = null;
			this.rdoAllTables.IsChecked = true;
			for (int i = 0; i < this.m_Main.ItemTable.Rows.Count; i++)
			{
				if (ValueConverter.FormatValue(this.m_Main.ItemTable.Rows[i]["Depth"]) == "0")
				{
					radTreeNode2 = new RadTreeNode();
					radTreeNode2.Text = ValueConverter.FormatValue(this.m_Main.ItemTable.Rows[i]["Label"]);
					radTreeNode2.Name = ValueConverter.FormatValue(this.m_Main.ItemTable.Rows[i]["GroupName"]);
					radTreeNode2.Checked = true;
					this.trvTables.Nodes.Add(radTreeNode2);
				}
			}
			this.lblMessage.Location = new Point(45, 50);
			this.cboDecimals.Location = new Point(65, 75);
			this.trvTables.Visible = false;
			base.Size = new Size(400, 160);
			CenterToParent();
			this.lblMessage.Text = "What add-in you want to save the parameter settings";
		};
		((ISupportInitialize)this.RadPanel1).EndInit();
		this.RadPanel1.ResumeLayout(false);
		this.RadPanel1.PerformLayout();
		((ISupportInitialize)this.trvTables).EndInit();
		((ISupportInitialize)this.rdoTickedTables).EndInit();
		((ISupportInitialize)this.rdoAllTables).EndInit();
		((ISupportInitialize)this.lblMessage).EndInit();
		((ISupportInitialize)this.cboDecimals).EndInit();
		((ISupportInitialize)this.RadPanel2).EndInit();
		this.RadPanel2.ResumeLayout(false);
		((ISupportInitialize)this.btnCancel).EndInit();
		((ISupportInitialize)this.btnOk).EndInit();
		((ISupportInitialize)this).EndInit();
		this.ResumeLayout(false);
	}

	private void SelectionForm_Load(object sender, EventArgs e)
	{
		this.trvTables.Nodes.Clear();
		this.trvTables.FullRowSelect = true;
		RadTreeNode radTreeNode = null;
		this.rdoAllTables.IsChecked = true;
		for (int i = 0; i < this.m_Main.ItemTable.Rows.Count; i++)
		{
			if (ValueConverter.FormatValue(this.m_Main.ItemTable.Rows[i]["status"]).ToLower() == "o")
			{
				radTreeNode = new RadTreeNode();
				radTreeNode.Value = ValueConverter.FormatValue(this.m_Main.ItemTable.Rows[i]["DisplayLabel"]);
				radTreeNode.Name = ValueConverter.FormatValue(this.m_Main.ItemTable.Rows[i]["Name"]);
				radTreeNode.Checked = true;
				this.trvTables.Nodes.Add(radTreeNode);
			}
		}
		this.lblMessage.Location = new Point(45, 50);
		this.cboDecimals.Location = new Point(65, 75);
		this.trvTables.Visible = false;
		base.Size = new Size(400, 160);
		CenterToParent();
		this.lblMessage.Text = "What add-in you want to save the parameter settings";
	}

	private void btnOk_Click(object sender, EventArgs e)
	{
		string text = string.Empty;
		this.Cursor = Cursors.WaitCursor;
		if (this.rdoAllTables.IsChecked)
		{
			if (Notifier.MsgPrompt("Are you sure you want to overwrite the selected add-in?") != DialogResult.Yes)
			{
				return;
			}
			this.m_Main.applyToAllTables = true;
			string sqlRun = "update " + ValueConverter.ToInteger(this.cboDecimals.SelectedItem.Value) + " set params = '" + (this.m_ReportId ?? string.Empty).Replace("'", "''") + "'";
			IDatabase database = ProviderFactory.CreateProvider();
			database.ExecuteCommand(sqlRun);
		}
		else
		{
			int i;
			for (i = 0; i < this.trvTables.Nodes.Count; i++)
			{
				if (this.trvTables.Nodes[i].Checked)
				{
					text = text + this.trvTables.Nodes[i].Name + ",";
				}
			}
			this.m_Main.applyToAllTables = false;
		}
		this.m_Main.selectedTables = text.TrimEnd(',');
		this.m_Main.decimalPlaces = ValueConverter.ToInteger(this.cboDecimals.SelectedItem.Value);
		this.m_Main.ApplyStatusToRows(ValueConverter.ToInteger(this.cboDecimals.SelectedItem.Value));
		this.m_Main.IsEditing = true;
		this.Cursor = Cursors.Default;
		this.Close();
	}

	private void btnCancel_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	/// <summary>
	/// Switching to the subset mode clears every tick, so the user starts from nothing. It also
	/// shows the tree and enlarges the form to 610x260, which moves the label and combo below the
	/// tree.
	/// </summary>
	private void rdoTickedTables_Click(object sender, EventArgs e)
	{
		for (int i = 0; i < this.trvTables.Nodes.Count; i++)
		{
			this.trvTables.Nodes[i].Checked = false;
		}
		this.lblMessage.Location = new Point(49, 165);
		this.cboDecimals.Location = new Point(72, 189);
		this.trvTables.Visible = true;
		base.Size = new Size(610, 260);
		CenterToParent();
		this.lblMessage.Text = "What add-in you want to save the parameter settings";
	}

	/// <summary>
	/// Returning to all-tables mode ticks every node again, hides the tree and restores the compact
	/// 400x160 layout used on Load.
	/// </summary>
	private void rdoAllTables_Click(object sender, EventArgs e)
	{
		for (int i = 0; i < this.trvTables.Nodes.Count; i++)
		{
			this.trvTables.Nodes[i].Checked = true;
		}
		this.lblMessage.Location = new Point(45, 50);
		this.cboDecimals.Location = new Point(65, 75);
		this.trvTables.Visible = false;
		base.Size = new Size(400, 160);
		CenterToParent();
		this.lblMessage.Text = "What add-in you want to save the parameter settings";
	}
}

public sealed class ProcessHostForm : Form
{
	private string[] arg;

	public string Argument1;

	public string Argument2;

	public string Argument3;

	public string Argument4;

	public string Argument5;

	public string Argument6;

	/// <summary>
	/// Child process started by OpenExcelProcess. Its Id is what ends up in
	/// AppSettingsStore.GlobalCounter.
	/// </summary>
	private Process hostProcess;

	private IntPtr excelHandle;

	private IntPtr thisHandle;

	/// <summary>
	/// Main window handle of the child. While it is non-zero, OpenExcelProcess returns at once, so
	/// a second call does not start another process.
	/// </summary>
	private IntPtr dtsHandleFROM;

	private IContainer components;

	private Label Label1;

	private PictureBox PictureBox1;

	private Panel Panel1;

	[DllImport("user32.dll", EntryPoint = "SetParent")]
	public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

	[DllImport("user32.dll", EntryPoint = "MoveWindow", SetLastError = true)]
	public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);

	private BackgroundWorker worker = new BackgroundWorker();

	public ProcessHostForm(string[] args)
	{
		arg = args;
		InitializeComponent();
	}

	public ProcessHostForm(string xmlpathname, string xmlname, string conString, string formname, string testAddress, string testReportclass)
	{
		Argument1 = xmlpathname;
		Argument2 = xmlname;
		Argument3 = conString;
		Argument4 = formname;
		Argument5 = testAddress;
		Argument6 = testReportclass;
		InitializeComponent();
	}

	/// <summary>
	/// The worker only sleeps. Its completion handler runs back on the UI thread, so the child is
	/// launched about three seconds after this form loads.
	/// </summary>
	private void Form2_Load(object sender, EventArgs e)
	{
		worker.DoWork += Worker_DoWork;
		worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
		worker.RunWorkerAsync();
		Application.DoEvents();
	}

	private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		OpenExcelProcess(Argument1, Argument2, Argument3, Argument4, Argument5, Argument6);
	}

	private void OpenExcelProcess(string DTSFileName, string URLAccousticString, string selectStatement, string promptMsg, string formMsg, string URLAccousticStringDisplay)
	{
		try
		{
			if (dtsHandleFROM != IntPtr.Zero)
			{
				return;
			}
			dtsHandleFROM = IntPtr.Zero;
			int width = 0;
			int height = 0;
			// The scan runs from the newest open form to the oldest and matches names
			// case-insensitively. If several forms are named Main, the earliest one's handle and
			// size win.
			for (int num = Application.OpenForms.Count - 1; num >= 0; num--)
			{
				if (Application.OpenForms[num].Name.ToUpper() == "MAIN")
				{
					thisHandle = Application.OpenForms[num].Handle;
					width = Application.OpenForms[num].Width;
					height = Application.OpenForms[num].Height;
				}
				if (Application.OpenForms[num].Name.ToUpper() == "FRMCONNECTIONSTRING")
				{
					excelHandle = Application.OpenForms[num].Handle;
				}
			}
			ProcessStartInfo processStartInfo = new ProcessStartInfo();
			processStartInfo.FileName = Application.ExecutablePath;
			// Each value is quoted and the last one has "/env" replaced by "/X", so "a/envb" is
			// passed as "a/Xb". The handle of the FRMCONNECTIONSTRING form is appended unquoted,
			// or zero if none is open.
			processStartInfo.Arguments = "/create \"" + DTSFileName + "\" \"" + URLAccousticString + "\" \"" + selectStatement + "\" \"" + promptMsg + "\" \"" + formMsg + "\" \"" + URLAccousticStringDisplay.Replace("/env", "/X") + "\" " + excelHandle.ToString();
			hostProcess = Process.Start(processStartInfo);
			// Mono gives no main window handle of another process and no user32 SetParent: the editor keeps its own window.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				AppSettingsStore.GlobalCounter = hostProcess.Id;
				Close();
				return;
			}
			// Refresh is needed because Process caches MainWindowHandle. Each pass waits up to one
			// second for the child to go idle. If the child exits first, the method returns and
			// this form stays open.
			while (dtsHandleFROM == IntPtr.Zero)
			{
				Application.DoEvents();
				hostProcess.WaitForInputIdle(1000);
				hostProcess.Refresh();
				Application.DoEvents();
				if (hostProcess.HasExited)
				{
					return;
				}
				dtsHandleFROM = hostProcess.MainWindowHandle;
			}
			// The child's window becomes a child of Main and is placed at Main's client origin,
			// using Main's outer width and height.
			SetParent(dtsHandleFROM, thisHandle);
			MoveWindow(dtsHandleFROM, 0, 0, width, height, true);
			AppSettingsStore.GlobalCounter = hostProcess.Id;
			Close();
		}
		catch (Exception)
		{
		}
		// Reached only after Close on the non-Unix path or after an exception. The early returns
		// inside the try skip it.
		this.Cursor = Cursors.Default;
	}

	private void Worker_DoWork(object sender, DoWorkEventArgs e)
	{
		Thread.Sleep(3000);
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
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ProcessHostForm));
		Label1 = new Label();
		PictureBox1 = new PictureBox();
		Panel1 = new Panel();
		((ISupportInitialize)PictureBox1).BeginInit();
		Panel1.SuspendLayout();
		SuspendLayout();
		Label1.AutoSize = true;
		Label1.Font = new Font("Segoe UI", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		Label1.Location = new Point(78, 99);
		Label1.Name = "Label1";
		Label1.Size = new Size(78, 20);
		Label1.TabIndex = 0;
		Label1.Text = "Loading...";
		PictureBox1.Image = new Bitmap(61, 58);
		PictureBox1.Location = new Point(82, 33);
		PictureBox1.Name = "PictureBox1";
		PictureBox1.Size = new Size(61, 58);
		PictureBox1.TabIndex = 1;
		PictureBox1.TabStop = false;
		Panel1.BorderStyle = BorderStyle.FixedSingle;
		Panel1.Controls.Add(PictureBox1);
		Panel1.Controls.Add(Label1);
		Panel1.Location = new Point(0, 0);
		Panel1.Name = "Panel1";
		Panel1.Size = new Size(226, 148);
		Panel1.TabIndex = 2;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.White;
		base.ClientSize = new Size(230, 150);
		base.Controls.Add(Panel1);
		base.FormBorderStyle = FormBorderStyle.None;
		base.Name = "frmForm2";
		base.StartPosition = FormStartPosition.CenterParent;
		this.Text = "frmForm2";
		base.Load += Form2_Load;
		((ISupportInitialize)PictureBox1).EndInit();
		Panel1.ResumeLayout(false);
		Panel1.PerformLayout();
		this.ResumeLayout(false);
	}
}
