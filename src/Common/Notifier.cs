/*
 * All public members funnel into the private Show, so each box carries the same title and differs
 * only in its buttons and icon; the question methods hand the pressed button back as a
 * DialogResult, the others drop it. OpenDocument is the one member that does more than show a box,
 * and it reports its own failure through ShowError rather than throwing.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

// Message boxes, questions and opening documents for all forms; several names are one message
// under the names its callers use.
public static class Notifier
{
    private static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        // The title is Application.ProductName, taken from the assembly's product attribute, so
        // changing that attribute retitles every box.
        return MessageBox.Show(text, Application.ProductName, buttons, icon);
    }

    public static void ShowError(string text) { Show(text, MessageBoxButtons.OK, MessageBoxIcon.Error); }
    /// <summary>
    /// Only the exception's Message is shown; its stack trace and inner exceptions are not.
    /// </summary>
    public static void ShowError(Exception error) { ShowError(error.Message); }
    public static void ShowException(Exception error) { ShowError(error.Message); }
    public static void fMsgError(Exception error) { ShowError(error.Message); }
    public static void fMsgErrorw(string text) { ShowError(text); }

    public static void ShowWarning(string text) { Show(text, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
    public static void ShowAlert(string text) { ShowWarning(text); }

    public static void ShowInfo(string text) { Show(text, MessageBoxButtons.OK, MessageBoxIcon.Information); }
    public static void ShowInformation(string text) { ShowInfo(text); }
    public static void ShowMessage(string text) { ShowInfo(text); }
    /// <summary>
    /// The flag picks the icon: true gives the warning box, false the information box.
    /// </summary>
    public static void ShowMessage(string text, bool warning) { if (warning) { ShowWarning(text); } else { ShowInfo(text); } }
    public static void fMsgInfo(string text) { ShowInfo(text); }
    public static void fMsgSuccess(string text) { ShowInfo(text); }
    public static void ShowTip(string text) { ShowInfo(text); }

    public static DialogResult AskQuestion(string text) { return Show(text, MessageBoxButtons.YesNo, MessageBoxIcon.Question); }
    public static DialogResult Ask(string text) { return AskQuestion(text); }
    public static DialogResult Confirm(string text) { return AskQuestion(text); }
    public static DialogResult MsgPrompt(string text) { return AskQuestion(text); }
    public static DialogResult fMsgYesNo(string text) { return AskQuestion(text); }
    /// <summary>
    /// Same Yes/No buttons as AskQuestion, but with the warning icon.
    /// </summary>
    public static DialogResult fMsgWarnYesNo(string text) { return Show(text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning); }

    public static DialogResult AskYesNoCancel(string text) { return Show(text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question); }

    public static void OpenDocument(string path, bool wait)
    {
        try
        {
            // Process.Start with a bare path lets the shell open the file with its associated
            // program; it can return null when no new process is started, which is why the wait
            // checks for null.
            Process process = Process.Start(path);
            if (wait && process != null)
            {
                process.WaitForExit();
            }
        }
        catch (Exception error)
        {
            // A failure to start, such as a missing file or no associated program, is shown with
            // the path on a second line instead of being thrown.
            ShowError(error.Message + Environment.NewLine + path);
        }
    }

    public static void OpenFile(string path, bool wait) { OpenDocument(path, wait); }
}
