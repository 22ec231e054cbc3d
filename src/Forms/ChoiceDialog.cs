/*
 * Both constructors hand their captions and values to Build. Build stacks one label and one text
 * box per row, 28 pixels apart, and puts the three buttons below them. The closing handler copies
 * the trimmed texts into Results, each under two keys. Results is refilled on every close, Cancel
 * included, so callers have to check DialogResult before they use it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// Edits a fact whose value goes with the values of neighbouring rows (a balance with its debit and credit, a code
// with its parent and child, an address with its parts). Yes keeps the change to this row; OK also writes the parts.
public sealed class ChoiceDialog : RadForm
{
    public enum EditDialogMode { Balance, Duration, Residence, Code, Label }

    public Dictionary<string, string> Results = new Dictionary<string, string>();

    private readonly RadTextBox valueBox = new RadTextBox();
    private readonly List<RadTextBox> partBoxes = new List<RadTextBox>();
    private readonly EditDialogMode mode;

    public ChoiceDialog(EditDialogMode mode, string value, string second, string first)
    {
        this.mode = mode;
        string[] captions;
        if (mode == EditDialogMode.Balance)
        {
            captions = new string[] { "Balance", "Debit", "Credit" };
        }
        else if (mode == EditDialogMode.Duration)
        {
            captions = new string[] { "Duration", "Parent", "Child" };
        }
        else if (mode == EditDialogMode.Residence)
        {
            captions = new string[] { "Residence", "First part", "Second part" };
        }
        else
        {
            // Code uses these captions, and so does Label when it is passed to this constructor.
            captions = new string[] { "Code", "Parent", "Child" };
        }
        // The part values are passed in swapped order: first fills the first part box and second
        // fills the second, so for Balance, first goes under Debit and second under Credit.
        this.Build(captions[0], value, new string[] { captions[1], captions[2] }, new string[] { first, second });
        this.Text = captions[0];
    }

    public ChoiceDialog(string selection, string value, string counterpart, string parts)
    {
        this.mode = EditDialogMode.Label;
        // If the text contains a pipe anywhere, '|' is the separator, otherwise '.'; the split
        // makes at most three pieces, so "a.b.c.d" gives "a", "b" and "c.d".
        char separator = parts.Contains("|") ? '|' : '.';
        string[] split = parts.Split(new char[] { separator }, 3);
        string[] values = new string[4];
        for (int i = 0; i < 3; i++)
        {
            // Missing pieces become empty boxes, so "a" alone fills only Part 1.
            values[i] = i < split.Length ? split[i].Trim() : string.Empty;
        }
        values[3] = counterpart;
        this.Build("Value", value, new string[] { "Part 1", "Part 2", "Part 3", "Counterpart" }, values);
        this.Text = selection == string.Empty ? "Value" : "Value (" + selection + ")";
    }

    private void Build(string caption, string value, string[] partCaptions, string[] partValues)
    {
        this.SuspendLayout();
        int top = 12;
        // Each AddRow call moves top down by 28 through the ref parameter, so the next control is
        // placed below the previous row.
        this.AddRow(caption, this.valueBox, value, ref top);
        for (int i = 0; i < partCaptions.Length; i++)
        {
            RadTextBox box = new RadTextBox();
            this.partBoxes.Add(box);
            this.AddRow(partCaptions[i], box, partValues[i], ref top);
        }
        // The buttons sit 8 pixels below the last row, and the client height leaves 44 pixels for
        // them.
        RadButton rowButton = this.AddButton("This Row", DialogResult.Yes, 110, top + 8);
        RadButton allButton = this.AddButton("All Rows", DialogResult.OK, 200, top + 8);
        RadButton cancelButton = this.AddButton("Cancel", DialogResult.Cancel, 290, top + 8);
        // Enter presses All Rows (OK) and Escape presses Cancel.
        this.AcceptButton = allButton;
        this.CancelButton = cancelButton;
        this.ClientSize = new Size(380, top + 44);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.FormClosing += this.OnDialogClosing;
        this.ResumeLayout(false);
    }

    private void AddRow(string caption, RadTextBox box, string value, ref int top)
    {
        RadLabel label = new RadLabel();
        label.Location = new Point(12, top + 2);
        label.Text = caption;
        box.Location = new Point(110, top);
        box.Size = new Size(258, 20);
        box.Text = value ?? string.Empty;
        this.Controls.Add(label);
        this.Controls.Add(box);
        top += 28;
    }

    private RadButton AddButton(string text, DialogResult result, int left, int top)
    {
        RadButton button = new RadButton();
        button.DialogResult = result;
        button.Location = new Point(left, top);
        button.Size = new Size(80, 24);
        button.Text = text;
        this.Controls.Add(button);
        return button;
    }

    // The values under the names both kinds of callers read.
    private void OnDialogClosing(object sender, FormClosingEventArgs e)
    {
        this.Results.Clear();
        string value = this.valueBox.Text.Trim();
        this.Results["bal"] = value;
        this.Results["DateCondColRow"] = value;
        if (this.mode == EditDialogMode.Label)
        {
            // The part boxes are matched to both key sets by index; the second constructor builds
            // four boxes, one for each key in these arrays.
            string[] oldKeys = new string[] { "btdbal", "btmdbal", "redbal", "btmcbal" };
            string[] newKeys = new string[] { "FColRow", "SColRow", "ThColRow", "FoColRow" };
            for (int i = 0; i < this.partBoxes.Count; i++)
            {
                this.Results[oldKeys[i]] = this.partBoxes[i].Text.Trim();
                this.Results[newKeys[i]] = this.partBoxes[i].Text.Trim();
            }
        }
        else
        {
            // The first part box is stored under dbal and HColRow, the second under cbal and
            // WColRow.
            this.Results["dbal"] = this.partBoxes[0].Text.Trim();
            this.Results["HColRow"] = this.partBoxes[0].Text.Trim();
            this.Results["cbal"] = this.partBoxes[1].Text.Trim();
            this.Results["WColRow"] = this.partBoxes[1].Text.Trim();
        }
    }
}
