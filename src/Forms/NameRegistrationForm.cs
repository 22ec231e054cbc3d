/*
 * Shows a dialog that lists the rows of AccountStore.AllElementsTableAscDESC in the left list and,
 * for the selected row, the non-numeric entries of its "Applies No Dimension Concepts" field in
 * the right list. Add Link first checks the typed name, then takes one of two paths. With
 * Dimension checked, a hidden WebBrowser loads a registry page, and the text of the finished page
 * decides whether a ResultForm or a warning is shown. With Formula checked, a LicenseDialog opens
 * instead. Both lists are reloaded from the table after either result dialog closes.
 */
using Telerik.WinControls.UI.Data;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed class NameRegistrationForm : RadForm
{
	private IContainer components;
	private RadListControl layersListBox;
	private RadListControl nonLayersListBox;
	private RadLabel layersLabel;
	private RadLabel nonLayersLabel;
	private RadTextBox nameTextBox;
	private RadButton addLinkButton;
	private LinkLabel downloadMappingLink;
	private RadButton OK;
	private RadGroupBox mapToGroupBox;
	private RadioButton formulaRadioButton;
	private RadioButton dimensionRadioButton;
	/// <summary>
	/// Cleared by each Add Link click and set by the first handled page, so repeated
	/// DocumentCompleted events for one navigation are acted on only once.
	/// </summary>
	private bool navigationHandled;
	/// <summary>
	/// Never added to Controls; it is used only to fetch page text.
	/// </summary>
	private WebBrowser browser = new WebBrowser();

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
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(NameRegistrationForm));
		layersListBox = new RadListControl();
		nonLayersListBox = new RadListControl();
		layersLabel = new RadLabel();
		nonLayersLabel = new RadLabel();
		nameTextBox = new RadTextBox();
		addLinkButton = new RadButton();
		downloadMappingLink = new LinkLabel();
		OK = new RadButton();
		mapToGroupBox = new RadGroupBox();
		formulaRadioButton = new RadioButton();
		dimensionRadioButton = new RadioButton();
		((ISupportInitialize)layersListBox).BeginInit();
		((ISupportInitialize)nonLayersListBox).BeginInit();
		((ISupportInitialize)layersLabel).BeginInit();
		((ISupportInitialize)nonLayersLabel).BeginInit();
		((ISupportInitialize)nameTextBox).BeginInit();
		((ISupportInitialize)addLinkButton).BeginInit();
		((ISupportInitialize)OK).BeginInit();
		((ISupportInitialize)mapToGroupBox).BeginInit();
		mapToGroupBox.SuspendLayout();
		((ISupportInitialize)this).BeginInit();
		SuspendLayout();
		layersListBox.CaseSensitiveSort = true;
		layersListBox.ItemHeight = 18;
		layersListBox.Location = new Point(12, 43);
		layersListBox.Name = "radCurrentLayersListBox";
		layersListBox.Size = new Size(133, 179);
		layersListBox.TabIndex = 1;
		layersListBox.Text = "radListControl1";
		layersListBox.SelectedIndexChanged += layersListBox_SelectedIndexChanged;
		nonLayersListBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
		nonLayersListBox.CaseSensitiveSort = true;
		nonLayersListBox.ItemHeight = 18;
		nonLayersListBox.Location = new Point(151, 43);
		nonLayersListBox.Name = "radNonLayersListBox";
		nonLayersListBox.Size = new Size(373, 179);
		nonLayersListBox.TabIndex = 2;
		nonLayersListBox.Text = "radListControl1";
		layersLabel.Font = new Font("Open Sans", 10f);
		layersLabel.Location = new Point(12, 19);
		layersLabel.Name = "RadLabel1";
		layersLabel.Size = new Size(57, 21);
		layersLabel.TabIndex = 3;
		layersLabel.Text = "Layers";
		nonLayersLabel.Font = new Font("Open Sans", 10f);
		nonLayersLabel.Location = new Point(151, 19);
		nonLayersLabel.Name = "RadLabel2";
		nonLayersLabel.Size = new Size(74, 21);
		nonLayersLabel.TabIndex = 4;
		nonLayersLabel.Text = "Non-Layers";
		nameTextBox.Location = new Point(32, 63);
		nameTextBox.MaxLength = 9;
		nameTextBox.Name = "ExchangeList";
		nameTextBox.Size = new Size(79, 20);
		nameTextBox.TabIndex = 5;
		nameTextBox.TabStop = false;
		addLinkButton.Font = new Font("Open Sans", 8.25f, FontStyle.Bold);
		addLinkButton.Location = new Point(117, 60);
		addLinkButton.Name = "OKBtn";
		addLinkButton.Size = new Size(83, 24);
		addLinkButton.TabIndex = 6;
		addLinkButton.Text = "Add Link";
		addLinkButton.Click += addLinkButton_Click;
		downloadMappingLink.Anchor = AnchorStyles.Right | AnchorStyles.Top;
		downloadMappingLink.AutoSize = true;
		downloadMappingLink.Font = new Font("Open Sans", 9f, FontStyle.Bold);
		downloadMappingLink.LinkBehavior = LinkBehavior.AlwaysUnderline;
		downloadMappingLink.LinkColor = Color.Red;
		downloadMappingLink.Location = new Point(357, 1);
		downloadMappingLink.Name = "DownloadMappingLink";
		downloadMappingLink.Size = new Size(173, 15);
		downloadMappingLink.TabIndex = 7;
		downloadMappingLink.TabStop = true;
		downloadMappingLink.Text = "Download Mapping Library";
		downloadMappingLink.LinkClicked += DownloadMappingLink_LinkClicked;
		OK.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
		OK.Location = new Point(473, 304);
		OK.Name = "OK";
		OK.Size = new Size(51, 24);
		OK.TabIndex = 9;
		OK.Text = "OK";
		OK.Click += OK_Click;
		mapToGroupBox.AccessibleRole = AccessibleRole.Grouping;
		mapToGroupBox.Controls.Add(formulaRadioButton);
		mapToGroupBox.Controls.Add(dimensionRadioButton);
		mapToGroupBox.Controls.Add(nameTextBox);
		mapToGroupBox.Controls.Add(addLinkButton);
		mapToGroupBox.FooterImageIndex = -1;
		mapToGroupBox.FooterImageKey = "";
		mapToGroupBox.HeaderImageIndex = -1;
		mapToGroupBox.HeaderImageKey = "";
		mapToGroupBox.HeaderMargin = new Padding(0);
		mapToGroupBox.HeaderText = "Map To";
		mapToGroupBox.Location = new Point(13, 229);
		mapToGroupBox.Name = "RadGroupBox1";
		mapToGroupBox.Padding = new Padding(2, 18, 2, 2);
		((RadElement)mapToGroupBox.RootElement).Padding = new Padding(2, 18, 2, 2);
		mapToGroupBox.Size = new Size(249, 99);
		mapToGroupBox.TabIndex = 10;
		mapToGroupBox.Text = "Map To";
		formulaRadioButton.AutoSize = true;
		formulaRadioButton.Location = new Point(119, 30);
		formulaRadioButton.Name = "Non-Techical";
		formulaRadioButton.Size = new Size(64, 17);
		formulaRadioButton.TabIndex = 8;
		formulaRadioButton.Text = "Formula";
		formulaRadioButton.UseVisualStyleBackColor = true;
		dimensionRadioButton.AutoSize = true;
		dimensionRadioButton.Checked = true;
		dimensionRadioButton.Location = new Point(38, 30);
		dimensionRadioButton.Name = "Dimension";
		dimensionRadioButton.Size = new Size(77, 17);
		dimensionRadioButton.TabIndex = 7;
		dimensionRadioButton.TabStop = true;
		dimensionRadioButton.Text = "Dimension";
		dimensionRadioButton.UseVisualStyleBackColor = true;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(528, 332);
		Controls.Add(mapToGroupBox);
		Controls.Add(OK);
		Controls.Add(downloadMappingLink);
		Controls.Add(nonLayersLabel);
		Controls.Add(layersLabel);
		Controls.Add(nonLayersListBox);
		Controls.Add(layersListBox);
		Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
		Name = "PointMapperBibi";
		RootElement.ApplyShapeToControl = true;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Layers";
		ThemeName = "ControlDefault";
		Load += PointMapperBibi_Load;
		((ISupportInitialize)layersListBox).EndInit();
		((ISupportInitialize)nonLayersListBox).EndInit();
		((ISupportInitialize)layersLabel).EndInit();
		((ISupportInitialize)nonLayersLabel).EndInit();
		((ISupportInitialize)nameTextBox).EndInit();
		((ISupportInitialize)addLinkButton).EndInit();
		((ISupportInitialize)OK).EndInit();
		((ISupportInitialize)mapToGroupBox).EndInit();
		mapToGroupBox.ResumeLayout(performLayout: false);
		mapToGroupBox.PerformLayout();
		((ISupportInitialize)this).EndInit();
		ResumeLayout(performLayout: false);
		PerformLayout();
	}

	public NameRegistrationForm()
	{
		InitializeComponent();
	}

	private void PointMapperBibi_Load(object sender, EventArgs e)
	{
		fillconcepts();
	}

	/// <summary>
	/// Clears both lists so the right list cannot show concepts from a stale selection. Each item's
	/// text reads like "Name. isAbstract=X Y", while its Value keeps the bare "Docment Competent"
	/// value that the selection lookup filters on.
	/// </summary>
	private void fillconcepts()
	{
		nonLayersListBox.Items.Clear();
		layersListBox.Items.Clear();
		DataTable allElementsTableAscDESC = AccountStore.AllElementsTableAscDESC;
		int num = allElementsTableAscDESC.Rows.Count - 1;
		for (int i = 0; i <= num; i++)
		{
			DataRow dataRow = allElementsTableAscDESC.Rows[i];
			RadListDataItemCollection items = layersListBox.Items;
			object[] array = new object[6];
			array[0] = ValueConverter.anyNull(dataRow["Docment Competent"]);
			array[1] = ". isAbstract=";
			array[2] = ValueConverter.ifStrTriPlus(dataRow["IsAbstract"]);
			array[3] = " ";
			array[4] = ValueConverter.ifStrTriPlus(dataRow["TAXONOMY_TYPE"]);
			array[5] = "";
			items.Add(new RadListDataItem(string.Concat(array), ValueConverter.anyNull(dataRow["Docment Competent"])));
		}
	}

	private void layersListBox_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
	{
		nonLayersListBox.Items.Clear();
		if (layersListBox.SelectedItem == null)
		{
			return;
		}
		DataTable allElementsTableAscDESC = AccountStore.AllElementsTableAscDESC;
		// The selected value is escaped before it goes into the DataTable.Select filter, and only
		// the first matching row is used.
		DataRow[] array = allElementsTableAscDESC.Select("[Docment Competent] = " + SqlEscaper.Escape(ValueConverter.anyNull(layersListBox.SelectedItem.Value)));
		if (array.Length <= 0)
		{
			return;
		}
		// Splitting on "|" drops empty entries, so "A||B" yields A and B. Entries that
		// ValueConverter.isnumber accepts are left out of the list.
		string[] array2 = ValueConverter.anyNull(array[0]["Applies No Dimension Concepts"]).Split(new string[1]
		{
			"|"
		}, StringSplitOptions.RemoveEmptyEntries);
		int num = array2.Length - 1;
		for (int i = 0; i <= num; i++)
		{
			if (!ValueConverter.isnumber(array2[i]))
			{
				nonLayersListBox.Items.Add(new RadListDataItem(array2[i]));
			}
		}
	}

	private void addLinkButton_Click(object sender, EventArgs e)
	{
		// Reset here so the page loaded by this click is handled.
		navigationHandled = false;
		if (!AccountStore.insArloc(nameTextBox.Text))
		{
			Notifier.ShowWarning("The name of Location is not correct");
			return;
		}
		// A name that matches an existing row after trimming and uppercasing is rejected with the
		// same warning as an invalid name.
		int num = AccountStore.AllElementsTableAscDESC.Rows.Count - 1;
		for (int i = 0; i <= num; i++)
		{
			if (ValueConverter.anyNull(AccountStore.AllElementsTableAscDESC.Rows[i]["Docment Competent"]).ToUpper().Trim() == nameTextBox.Text.ToUpper().Trim())
			{
				Notifier.ShowWarning("The name of Location is not correct");
				return;
			}
		}
		Cursor = Cursors.WaitCursor;
		// This path returns with the wait cursor still set; OnBrowserNavigated restores it once
		// the page completes.
		if (dimensionRadioButton.Checked)
		{
			NavigateToRegistration(nameTextBox.Text, AppSettingsStore.GetEditionName());
			return;
		}
		LicenseDialog licenseDialog = new LicenseDialog(nameTextBox.Text);
		licenseDialog.KeyRequired = true;
		licenseDialog.ShowDialog(this);
		fillconcepts();
		Cursor = Cursors.Default;
	}

	public void NavigateToRegistration(string exploLoc, string isaDim)
	{
		// The name and edition are joined with no separator, and only spaces in the edition become
		// '+'. The handler is removed before being added so that repeated calls attach it once.
		string requestUri = "http://" + AppSettingsStore.RegistryRoot + "/locations?Report=_XBRL+DEI+and+Standard+Elements+(Auto+Gathered)&ShowCells=0&Dimensions=Exclude&ShowValues=0&ShowUnits=0&ShowDateFormats=0&LCodes=0&Ecodes=0&RevCod=0&RefCod=0&NoTextCodes=0&ZeroCodes=0&CompanyName=" + exploLoc + isaDim.Replace(" ", "+") + "&AsOfDate=" + DateTime.Now.ToString("yyyy-MM-dd");
		browser.Navigate(requestUri);
		browser.DocumentCompleted -= OnBrowserDocumentCompleted;
		browser.DocumentCompleted += OnBrowserDocumentCompleted;
	}

	private void OnBrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
	{
		OnBrowserNavigated(sender, null);
	}

	/// <summary>
	/// A page that begins with "&lt;!doctype html&gt;", in any case, opens a ResultForm. Its second
	/// argument is true when Dimension is checked. Known failure phrases show warnings, and any
	/// other text only resets the cursor.
	/// </summary>
	protected void OnBrowserNavigated(object sender, WebBrowserNavigatedEventArgs e)
	{
		if (navigationHandled)
		{
			return;
		}
		navigationHandled = true;
		string documentText = browser.DocumentText;
		if (dimensionRadioButton.Checked && documentText.ToLower().IndexOf("<!doctype html>") == 0)
		{
			ResultForm resultForm = new ResultForm(nameTextBox.Text, true);
			resultForm.Import = true;
			resultForm.Ins_lay();
			resultForm.ShowDialog(this);
			fillconcepts();
		}
		else if (documentText.ToLower().IndexOf("<!doctype html>") == 0)
		{
			ResultForm resultForm2 = new ResultForm(nameTextBox.Text, false);
			resultForm2.Import = true;
			resultForm2.Ins_lay();
			resultForm2.ShowDialog(this);
			fillconcepts();
		}
		else if (documentText.ToLower().Contains("the source document doesn't") || documentText.ToLower().Contains("***the source document doesn't have"))
		{
			Notifier.ShowWarning("The Official Link is not ready");
			Visible = true;
		}
		else if (documentText.ToLower().IndexOf("service unavailable") > -1)
		{
			Notifier.ShowWarning("Service unavailable, try later");
		}
		Cursor = Cursors.Default;
	}

	private void DownloadMappingLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		AboutForm aboutForm = new AboutForm();
		aboutForm.isButton = true;
		aboutForm.ShowDialog(this);
	}

	/// <summary>
	/// Closes the form without saving anything further.
	/// </summary>
	private void OK_Click(object sender, EventArgs e)
	{
		Close();
	}
}
