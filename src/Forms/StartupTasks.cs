using System;
using System.Windows.Forms;

// The form Application.Run keeps alive, never shown: it loads the settings and opens the main window,
// and the program ends when the main window closes. Run() is what the main window asks for once loaded.
public sealed class StartupTasks : Form
{
    private static MainForm2 mainForm;

    public StartupTasks()
    {
        ShowInTaskbar = false;
    }

    public static void Run()
    {
        if (mainForm != null && AppSettingsStore.GetStartupState() == AppSettingsStore.StartupState.FirstStart)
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
}
