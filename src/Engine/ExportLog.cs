/*
 * Write and AddEntry both add one line to a single buffer, and ShowLog shows the whole buffer in a
 * modal read-only window. The buffer is never cleared, so calling ShowLog again shows the earlier
 * lines as well.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;

// Collects the lines of an import or export run and shows them to the user at the end.
public class ExportLog
{
    private readonly StringBuilder lines = new StringBuilder();

    public void Write(string text)
    {
        lines.AppendLine(text);
    }

    public void AddEntry(string text)
    {
        Write(text);
    }

    public void ShowLog()
    {
        using (Form form = new Form())
        {
            TextBox textBox = new TextBox();
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            textBox.Dock = DockStyle.Fill;
            textBox.Text = lines.ToString();
            form.Text = Application.ProductName;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Size = new Size(640, 420);
            form.Controls.Add(textBox);
            // ShowDialog blocks until the window is closed; the using block then disposes the form
            // and the text box it contains.
            form.ShowDialog();
        }
    }
}
