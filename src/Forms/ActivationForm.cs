/*
 * Shows the application's version, edition and activation state, and runs online activation. When
 * the debug flag is set, the form shows the stored serial and an activate button. A click on that
 * button builds a URL and loads it into a WebBrowser created on demand. The Navigated handler then
 * reads the returned page. On success it marks the settings active and clears the serial and note.
 * On failure it records a failed activation and shows an error.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed partial class ActivationForm : RadForm
{
	private System.Windows.Forms.WebBrowser activationBrowser;

	private System.ComponentModel.IContainer components = null;

	private RadPanel mainPanel;

	private RadGroupBox infoGroupBox;

	private RadButton activateButton;

	private Label serialLabel;

	private RadButton closeButton;

	private LinkLabel websiteLink;

	private LinkLabel supportLink;

	private Label captionLabel1;

	private Label captionLabel2;

	private Label captionLabel3;

	private Label versionLabel;

	private Panel logoPanel;

	private PictureBox logoPictureBox;

	private Label editionLabel;

	private RadLabel activatedLabel;

	public ActivationForm()
	{
		InitializeComponent();
	}

	private void ActivationForm_Load(object sender, EventArgs e)
	{
		versionLabel.Text = StringTable.Get(2103443607) + AppSettingsStore.ConfigFileName;
		editionLabel.Text = AppSettingsStore.GetEditionLabel();
		// The serial label and activate button are made visible only when the debug flag is set.
		if (AppSettingsStore.IsDebug)
		{
			serialLabel.Visible = true;
			serialLabel.Text = AppSettingsStore.SearchText;
			activateButton.Visible = true;
		}
		activatedLabel.Visible = AppSettingsStore.IsActive;
	}

	private void CloseButton_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void WebsiteLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			// Any failure to launch is swallowed, so a failed click shows nothing to the user.
			Process.Start(StringTable.Get(2103471918));
		}
		catch
		{
		}
	}

	private void SupportLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			Process.Start(StringTable.Get(2103443687));
		}
		catch
		{
		}
	}

	private void ActivateButton_Click(object sender, EventArgs e)
	{
		if (Notifier.AskQuestion(StringTable.Get(2103443653)).Equals(DialogResult.Yes))
		{
			if (AccountStore.IsInternetAvailable())
			{
				// A new browser is created for each confirmed click, and the handler is attached
				// before Navigate so the Navigated event is not missed.
				this.activationBrowser = new WebBrowser();
				this.activationBrowser.Navigated += new WebBrowserNavigatedEventHandler(OnBrowserNavigated);
				// The URL joins the registry root, the current time in a string-table format, the
				// serial, the edition name with one substring replaced, and a key computed from
				// the serial.
				this.activationBrowser.Navigate(StringTable.Get(2103607023) + AppSettingsStore.RegistryRoot + StringTable.Get(2103444396) + DateTime.Now.ToString(StringTable.Get(2103639593)) + StringTable.Get(2103444362) + AppSettingsStore.SearchText + StringTable.Get(2103606870) + AppSettingsStore.GetEditionName()
					.Replace(StringTable.Get(2103606950), StringTable.Get(2103606958)) + StringTable.Get(2103606964) + AccountStore.ComputeKey(AppSettingsStore.SearchText) + StringTable.Get(2103444377));
			}
			else
			{
				Notifier.ShowError(StringTable.Get(2103444464));
			}
		}
	}

	protected void OnBrowserNavigated(object sender, WebBrowserNavigatedEventArgs e)
	{
		string response = activationBrowser.DocumentText.ToString();
		// Success requires the marker at index 0 of the lowercased page, so the same marker
		// appearing later in the page counts as failure.
		if (response.ToLower().IndexOf(StringTable.Get(2103606156)).Equals(0))
		{
			AppSettingsStore.IsActive = true;
			AppSettingsStore.IsDebug = false;
			AppSettingsStore.SearchText = string.Empty;
			AppSettingsStore.NoteText = string.Empty;
			Notifier.ShowInformation(StringTable.Get(2103444002));
			Close();
		}
		else
		{
			// Every non-success response records a failed activation with the current serial and
			// note before an error message is chosen.
			AccountStore.SaveActivation(false, AppSettingsStore.SearchText, AppSettingsStore.NoteText, 1, string.Empty);
			// A second marker found anywhere in the page selects a distinct error message instead
			// of the general one.
			if (response.ToLower().IndexOf(StringTable.Get(2103606229)) > -1)
			{
				Cursor = Cursors.Default;
				Notifier.ShowError(StringTable.Get(2103605804));
				return;
			}
			Cursor = Cursors.Default;
			Notifier.ShowError(StringTable.Get(2103443980));
			return;
		}
		Cursor = Cursors.Default;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
