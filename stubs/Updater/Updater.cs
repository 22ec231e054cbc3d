// Plain stand-in for the vendor's separate programs that the main window starts beside AlsaVel2019.exe and
// that can't be had here: the updater (AlsaVelUpdate.exe), which the update check starts, and the companion
// tools Tools/DataEditor/DataEditor.exe and Tools/Uploader/Uploader.exe, which the System messages dialog
// starts (the same program, copied under those names). It checks, edits and uploads nothing: it shows which
// program it stands for and what it was asked (its arguments), and exits when the message is closed.
using System;
using System.IO;
using System.Windows.Forms;

static class Updater
{
    [STAThread]
    static void Main(string[] args)
    {
        string name = Path.GetFileName(Application.ExecutablePath);
        MessageBox.Show("The vendor's program " + name + " is not available here; nothing was done.\n\nAsked: " + string.Join(" ", args),
            name + " (stand-in)", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
}
