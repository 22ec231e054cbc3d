/*
 * Starts the application. A matching command-line switch writes a temporary file and exits.
 * Otherwise it sets up visual styles, may show AboutForm modally, and then, if the settings allow
 * it, runs either an XbrlEditorForm driven by arguments or the StartupTasks form, killing a
 * process by id after StartupTasks closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;



static class Program
{
	/// <summary>
	/// Der Haupteinstiegspunkt für die Anwendung.
	/// </summary>
	[STAThread]
	static void Main()
	{
		// Index 0 is the executable path, so real arguments begin at 1; this loop also checks
		// index 0.
		string[] args = Environment.GetCommandLineArgs();

		for (int i = 0; i < args.Length; i += 1)
		{
			// Upper-casing makes the match case-insensitive, and a match at any position takes
			// this branch without showing any window.
			if (args[i].ToUpper() == StringTable.ku( 2103470024))
			{
				if (AccountStore.bjw())
				{
					// WriteAllText creates or overwrites the file in the temp folder.
					System.IO.File.WriteAllText(Path.GetTempPath() + StringTable.ku(2103470044) + AppSettingsStore.GetHelpUrl() + StringTable.ku(2103469608), ValueConverter.bpn(DateTime.Now.ToString(StringTable.ku(2103469625)) + StringTable.ku(2103469578) + DateTime.Now.ToString(StringTable.ku(2103469625))));
				}
				Application.Exit();
				return;
			}
		}

		if (File.Exists(Application.StartupPath + StringTable.ku(2103469599)))
		{
			// Runs before the AccountStore.bjw check below.
			AppSettingsStore.SetAccount(StringTable.ku(2103692837));
		}
		Application.EnableVisualStyles();
		// Must run before any window is created, or WinForms throws InvalidOperationException.
		Application.SetCompatibleTextRenderingDefault(false);
        Telerik.WinControls.RadTypeResolver.Instance.ResolveTypesInCurrentAssembly = true;

		if (!AccountStore.bjw())
		{
			AboutForm lic = new AboutForm();
			// Blocks until the dialog closes; startup then continues whatever the dialog's result.
			lic.ShowDialog();
		}

		if (AppSettingsStore.IsActive || AppSettingsStore.IsDebug)
		{
			// The editor mode reads args[2] through args[6], so the command line must carry at
			// least six user arguments.
			if ((args.Length > 1) && (args[1].ToUpper() == StringTable.ku(2103469682)))
			{


				AppSettingsStore.LoadSettings();
				if (args[1].ToUpper() == StringTable.ku(2103469682))
				{
					ProviderFactory.CreateProvider();
					DirectoryInfo parentExtensionDirectoryInfo = new DirectoryInfo(AppSettingsStore.GetDataFolder());
					foreach (DirectoryInfo extensionDirectoryInfo in parentExtensionDirectoryInfo.GetDirectories())
					{
						string potentalTaxonomyFilePath = Path.Combine(extensionDirectoryInfo.FullName, AppSettingsStore.GetCompanyDatabaseName());
						// Each matching folder overwrites the previous one, so the last match in
						// enumeration order is kept.
						if ((System.IO.File.Exists(potentalTaxonomyFilePath)) && potentalTaxonomyFilePath.Replace(StringTable.ku(2103596954), StringTable.ku(2103578786)).Contains(args[4]))
						{
							AppSettingsStore.SetLogFolder(potentalTaxonomyFilePath);
						}
					}

					XbrlEditorForm dfRolesFrom = new XbrlEditorForm(args[2], args[3]);
					// When isDirty is true, no message loop runs and Main returns.
					if (!(dfRolesFrom.isDirty))
					{
						dfRolesFrom.Text = args[4].Replace(StringTable.ku(2103578786), StringTable.ku(2103596954)) + StringTable.ku(2103579418) + args[6].Replace(StringTable.ku(2103578786), StringTable.ku(2103596954)) + StringTable.ku(2103596954) + args[5].Replace(StringTable.ku(2103578786), StringTable.ku(2103596954));
						dfRolesFrom.ShowInTaskbar = true;
						dfRolesFrom.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

						Application.Run(dfRolesFrom);
					}

				}
			}
			else
			{
				Application.Run(new StartupTasks());

				try
				{
					// The empty catch ignores the ArgumentException that GetProcessById throws
					// when no process has that id, and any failure from Kill.
					System.Diagnostics.Process pr = System.Diagnostics.Process.GetProcessById(AppSettingsStore.GlobalCounter);
					pr.Kill();
				}
				catch
				{
				}
			}
		}

	}
}
