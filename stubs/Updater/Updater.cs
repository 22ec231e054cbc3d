// Plain stand-in for the vendor's updater program (AlsaVelUpdate.exe), which the main window's update check
// starts beside AlsaVel2019.exe and which can't be had here. It checks nothing and downloads nothing: it
// shows what it was asked (its arguments) and exits when the message is closed.
using System;
using System.Windows.Forms;

static class Updater
{
    [STAThread]
    static void Main(string[] args)
    {
        MessageBox.Show("The vendor's updater is not available here; nothing was checked or downloaded.\n\nAsked: " + string.Join(" ", args),
            "AlsaVelUpdate (stand-in)", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
}
