using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// Answers the message boxes and modal dialogs that a handler under test opens, and keeps their texts.
internal sealed class Dialogs : IDisposable
{
    /// <summary>
    /// A Windows Forms timer ticks only on the thread that created it, while that thread pumps
    /// messages. Create the Dialogs on the thread that opens the dialogs.
    /// </summary>
    private readonly Timer timer = new Timer { Interval = 50 };
    /// <summary>
    /// Taken in order, one per dialog closed by an answer. Once empty, every further dialog gets
    /// OK.
    /// </summary>
    private readonly Queue<DialogResult> answers;
    /// <summary>
    /// One entry per dialog seen, including those filled through Files or Forms.
    /// </summary>
    public readonly List<string> Texts = new List<string>();
    // Paths typed into the file dialogs that open, in turn, before their Open/Save button is pressed.
    public readonly Queue<string> Files = new Queue<string>();
    // Dialogs that a test fills in itself, by type, once each: the action sets the fields and presses the dialog's button.
    public readonly Dictionary<Type, Action<Form>> Forms = new Dictionary<Type, Action<Form>>();

    public Dialogs(params DialogResult[] answers)
    {
        this.answers = new Queue<DialogResult>(answers);
        // Mono's file dialogs open on the desktop folder, and refuse to open where it is missing.
        System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        timer.Tick += (sender, e) => AnswerOpenDialogs();
        timer.Start();
    }

    private void AnswerOpenDialogs()
    {
        // The newest modal form only: a button it presses may open another, answered at a later tick.
        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).Reverse().Take(1).ToList())
        {
            // Message boxes keep their text in this private field. Other forms are recorded by
            // their title.
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            Texts.Add(text != null ? (string)text.GetValue(form) : form.Text);
            Action<Form> fill;
            if (Forms.TryGetValue(form.GetType(), out fill))
            {
                // Removed before the action runs, so a dialog still open at the next tick is not
                // filled twice.
                Forms.Remove(form.GetType());
                fill(form);
                continue;
            }
            // Only a plain ComboBox with DropDown style counts as the file name box, and it is
            // searched for only while paths are queued.
            ComboBox fileName = Files.Count > 0 ? Descendants(form).OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown) : null;
            if (fileName != null && form.AcceptButton is Button)
            {
                fileName.Text = Files.Dequeue();
                // The press is posted, so it runs from the dialog's own message loop after this
                // tick returns.
                form.BeginInvoke(new MethodInvoker(((Button)form.AcceptButton).PerformClick));
                continue;
            }
            form.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
            form.Close();
        }
    }

    /// <summary>
    /// Depth-first: each control comes before its own children.
    /// </summary>
    private static IEnumerable<Control> Descendants(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            yield return child;
            foreach (Control descendant in Descendants(child))
            {
                yield return descendant;
            }
        }
    }

    public void Dispose()
    {
        // After disposal no dialog is answered. Any dialog that opens later blocks its thread.
        timer.Dispose();
    }
}
