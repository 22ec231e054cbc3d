using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

// The form Application.Run keeps alive, never shown: it loads the settings and opens the main window,
// and the program ends when the main window closes. Run() is what the main window asks for once loaded.
public sealed class StartupTasks : Form
{
    private static MainForm2 mainForm;

    public StartupTasks()
    {
        ShowInTaskbar = false;
        ShowErrors();
    }

    // An error no handler catches is shown with the choice to go on or to quit, as on Windows; Mono, whose
    // Environment.UserInteractive is always false, would print it and close every window. The main window's
    // process and the editor's (Program.Main with /create) each ask for it once.
    public static void ShowErrors()
    {
        Application.ThreadException -= ShowError;
        Application.ThreadException += ShowError;
    }

    private static void ShowError(object sender, System.Threading.ThreadExceptionEventArgs e)
    {
        if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort)
        {
            Environment.Exit(0);
        }
    }

    public static void Run()
    {
        if (mainForm != null && AppSettingsStore.GetStartupState() == AppSettingsStore.StartupState.FirstStart
            && ValueConverter.box(ConfigurationManager.AppSettings[StringTable.ku(2103471237)]))
        {
            new DatabaseSetupForm(mainForm, true).ShowDialog();
        }
    }

    protected override void SetVisibleCore(bool value)
    {
        if (!IsHandleCreated)
        {
            CreateHandle();
            BeginInvoke(new MethodInvoker(OpenMainForm));
        }
        base.SetVisibleCore(false);
    }

    private void OpenMainForm()
    {
        try
        {
            AppSettingsStore.LoadSettings();
            CreateDatabaseFiles();
            mainForm = new MainForm2();
            mainForm.FormClosed += (sender, e) => Close();
            mainForm.Show();
        }
        catch (Exception ex)
        {
            Notifier.ShowError(ex);
            Close();
        }
    }

    // The blank company database and the taxonomy database, made from the shipped scripts when missing,
    // and the folder that takes the backups of replaced company databases.
    public static void CreateDatabaseFiles()
    {
        string scripts = Path.Combine(Application.StartupPath, "Database");
        Directory.CreateDirectory(Application.StartupPath + StringTable.ku(2103620985));
        if (!File.Exists(AppSettingsStore.GetExportFolderPath()))
        {
            SqlEscaper.CreateDatabase(AppSettingsStore.GetExportFolderPath(), Path.Combine(scripts, "CompanyDatabase.sql"));
        }
        if (!File.Exists(AppSettingsStore.GetBackupFolderPath()))
        {
            SqlEscaper.CreateDatabase(AppSettingsStore.GetBackupFolderPath(), Path.Combine(scripts, "MasterDatabase.sql"), Path.Combine(scripts, "MasterData.sql"));
        }
    }
}
