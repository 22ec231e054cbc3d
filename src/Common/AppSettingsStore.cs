/*
 * Keeps application-wide settings in static fields behind get/set pairs, and builds file paths by
 * appending StringTable.ku fragments to Application.StartupPath, which has no trailing separator,
 * so each fragment supplies its own. LoadSettings fills the fields from the executable's
 * appSettings, applying defaults and creating the data folder. SaveSettings writes a subset back
 * and refreshes the section so later ConfigurationManager.AppSettings reads see it. Startup state
 * and auto-login are stored both under the registry key reached through AccountStore.bkd and bkf
 * and in the config file, and their getters merge the two. The edition flags decide the name used
 * in BuildRemoteUrl.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml.XPath;

using Telerik.WinControls;

using Microsoft.VisualBasic;
using System.Windows.Forms;
using System.Configuration;

public sealed partial class AppSettingsStore
{
    public static int GlobalCounter = 0;

    public static string ConfigFileName = StringTable.ku(2103471907);
    /// <summary>
    /// Mutable: when a RegistrationHost setting is present, LoadSettings overwrites both this field
    /// and RegistryRoot with its value, so readers see the initial value only before that point.
    /// </summary>
    public static string RegistrySubKey = StringTable.ku(2103471918);
    public static string RegistryRoot = StringTable.ku(2103471876);

    public static string GetSupportUrl() { return StringTable.ku(2103468045); }
    public static string GetHelpUrl() { return StringTable.ku(2103468058); }
    public static string GetUpdateUrl() { return StringTable.ku(2103468135); }

    public static double GetHighLimit() { return 12000d; }

    public static double GetLowLimit() { return 6000d; }

    public static string GetAppFolderPath() { return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103468140); }

    /// <summary>
    /// Shared by every caller of the static accessors below; it is null until SetCurrentContext
    /// runs, and each call replaces the previous holder.
    /// </summary>
    private static ContextHolder currentContext;
    public static ContextHolder GetCurrentContext()
    {
        return currentContext;
    }

    public static void SetCurrentContext(ContextHolder context)
    {
        currentContext = context;
    }

    /// <summary>
    /// Reads the edition flags at call time, so the result changes if IsTrial, IsProfessional or
    /// IsStandard change afterwards. One substring of the edition name is replaced before the name
    /// is joined with the fixed fragments and ConfigFileName.
    /// </summary>
    public static string BuildRemoteUrl()
    {
        return StringTable.ku(2103468105)
            + GetEditionName().Replace(StringTable.ku(2103606950), StringTable.ku(2103468123))
            + StringTable.ku(2103468194)
            + ConfigFileName;
    }

    public static bool IsActive = true;
    public static bool IsStandard = false;
    public static bool IsTrial = false;
    public static bool IsProfessional = false;
    public static bool IsDebug = false;
    public static bool IsOffline = false;
    public static string SearchText = string.Empty;
    public static string ReplaceText = string.Empty;
    public static string NoteText = string.Empty;

    /// <summary>
    /// Flags are tested in the order Trial, Professional, Standard, and the first true one wins, so
    /// with both IsTrial and IsProfessional set the trial name is returned. With none set, the
    /// final fallback string is used.
    /// </summary>
    public static string GetEditionName()
    {
        if (IsTrial) { return StringTable.ku(2103468201); }
        if (IsProfessional) { return StringTable.ku(2103468256); }
        if (IsStandard) { return StringTable.ku(2103468247); }
        return StringTable.ku(2103468851);
    }

    /// <summary>
    /// Uses the same tests and the same strings as GetEditionName, so the two always return equal
    /// values.
    /// </summary>
    public static string GetEditionLabel()
    {
        if (IsTrial) { return StringTable.ku(2103468201); }
        if (IsProfessional) { return StringTable.ku(2103468256); }
        if (IsStandard) { return StringTable.ku(2103468247); }
        return StringTable.ku(2103468851);
    }

    public static string GetLicenseFilePath() { return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103468804); }
    public static string GetUploaderPath() { return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103468900); }
    public static string GetEntrySchemaPath() { return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103468873); }
    public static string GetHostName() { return StringTable.ku(2103468938); }
    public static string GetUserAgent() { return StringTable.ku(2103468996); }

    public static string GetTemplateSchemaPath() { return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103468550); }
    public static string GetDefaultHost() { return StringTable.ku(2103468619); }

    public static string GetInputWorkbookPath() { return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103468681); }

    public static string GetSetupFilePath() { return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103468790); }

    public static string GetIconPath() { return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103471392); }

    public static string GetAlternateSchemaPath() { return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103471383); }

    public static string GetAssemblyName() { return StringTable.ku(2103471451); }

    /// <summary>
    /// Uses the same fragment as GetInputWorkbookPath, so both methods return the same path.
    /// </summary>
    public static string GetLocalDatabasePath() { return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103468681); }

    private static bool enabled = false;
    public static bool GetEnabled()
    {
        return enabled;
    }

    public static void SetEnabled(bool value)
    {
        enabled = value;
    }

    public static DateTime GetStartDate()
    {
        return new DateTime(2018, 4, 1);
    }

    public static DateTime GetEndDate()
    {
        return new DateTime(2019, 3, 31);
    }

    /// <summary>
    /// Returns the same fixed value as GetEndDate; none of the three dates is read from settings.
    /// </summary>
    public static DateTime GetExpiryDate()
    {
        return new DateTime(2019, 3, 31);
    }

    private static string account;

    public static string GetAccount()
    {
        return account;
    }

    public static void SetAccount(string value)
    {
        account = value;
    }

    /// <summary>
    /// Zero until SetConnectTimeout is called; LoadSettings fills neither this field nor
    /// readTimeout.
    /// </summary>
    private static int connectTimeout;
    public static int GetConnectTimeout()
    {
        return connectTimeout;
    }

    public static void SetConnectTimeout(int value)
    {
        connectTimeout = value;
    }

    private static int readTimeout;
    public static int GetReadTimeout()
    {
        return readTimeout;
    }

    public static void SetReadTimeout(int value)
    {
        readTimeout = value;
    }

    /// <summary>
    /// Each source yields Unspecified when its value is missing or reading it throws. It yields
    /// Enabled when the value, after ValueConverter.bpf and bpp, equals StringTable.ku(2103471512),
    /// and Disabled for any other value.
    /// </summary>
    public static StartupState GetStartupState()
    {
        StartupState registryState = StartupState.Unspecified;
        StartupState configState = StartupState.Unspecified;
        Microsoft.Win32.RegistryKey root = AccountStore.bkd();
        if (root != null)
        {
            try
            {
                // OpenSubKey returns null when the subkey does not exist; the resulting exception
                // is swallowed and the registry side stays Unspecified.
                object value = root.OpenSubKey(AccountStore.bkf()).GetValue(ValueConverter.bpn(StringTable.ku(2103636982)));
                if (value != null)
                {
                    registryState = ValueConverter.bpp(ValueConverter.bpf(value)) == StringTable.ku(2103471512) ? StartupState.Enabled : StartupState.Disabled;
                }
            }
            catch { }
        }
        try
        {
            // Opens the config file through OpenExeConfiguration instead of using the cached
            // ConfigurationManager.AppSettings that GetAutoLogin reads.
            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            KeyValueConfigurationElement element = config.AppSettings.Settings[ValueConverter.bpn(StringTable.ku(2103636982))];
            if (element != null)
            {
                configState = ValueConverter.bpp(ValueConverter.bpf(element.Value)) == StringTable.ku(2103471512) ? StartupState.Enabled : StartupState.Disabled;
            }
        }
        catch { }
        // Merge table: both Unspecified gives Unspecified; registry Enabled with config
        // Unspecified gives Enabled only when GetAccount matches a fixed string; both Enabled
        // gives Enabled. Every other pair gives Disabled, for example registry Unspecified with
        // config Enabled, or registry Enabled with config Disabled.
        if (registryState == StartupState.Unspecified && configState == StartupState.Unspecified)
        {
            return StartupState.Unspecified;
        }
        else if (registryState == StartupState.Enabled && configState == StartupState.Unspecified && GetAccount() == StringTable.ku(2103692837))
        {
            return StartupState.Enabled;
        }
        else if (registryState == StartupState.Enabled && configState == StartupState.Enabled)
        {
            return StartupState.Enabled;
        }
        return StartupState.Disabled;
    }

    public static void SetStartupState(StartupState state)
    {
        Microsoft.Win32.RegistryKey root = AccountStore.bkd();
        if (root != null)
        {
            try
            {
                // Unspecified is not distinguished here: it writes the same registry value as
                // Disabled, while the config entry below is removed instead.
                root.CreateSubKey(AccountStore.bkf()).SetValue(ValueConverter.bpn(StringTable.ku(2103636982)), ValueConverter.bpn(state == StartupState.Enabled ? StringTable.ku(2103471512) : StringTable.ku(2103686060)));
            }
            catch { }
        }
        // Unlike the registry write, the config update is not wrapped in a try, so a failure to
        // open or save the file reaches the caller.
        System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
        // Removing first means Add always creates a fresh entry; for Unspecified the key is simply
        // left absent.
        config.AppSettings.Settings.Remove(ValueConverter.bpn(StringTable.ku(2103636982)));
        if (state != StartupState.Unspecified){config.AppSettings.Settings.Add(ValueConverter.bpn(StringTable.ku(2103636982)), ValueConverter.bpn(state == StartupState.Enabled ? StringTable.ku(2103471512) : StringTable.ku(2103686060))); }
        config.Save(System.Configuration.ConfigurationSaveMode.Modified);
        // Makes the next ConfigurationManager.AppSettings read, as in GetAutoLogin and
        // LoadSettings, reload from disk instead of using the cached copy.
        System.Configuration.ConfigurationManager.RefreshSection(StringTable.ku(2103471590));
    }

    public static bool GetAutoLogin()
    {
        bool registryValue = false;
        bool configValue = false;
        Microsoft.Win32.RegistryKey root = AccountStore.bkd();
        if (root != null)
        {
            try
            {
                registryValue = ValueConverter.bpp(ValueConverter.bpf(root.OpenSubKey(AccountStore.bkf()).GetValue(ValueConverter.bpn(StringTable.ku(2103471604))))) == StringTable.ku(2103471512);
            }
            catch { }
        }
        // Outside the try, and read from the cached ConfigurationManager.AppSettings collection
        // rather than by reopening the file.
        configValue = ValueConverter.bpp(ValueConverter.bpf(System.Configuration.ConfigurationManager.AppSettings[ValueConverter.bpn(StringTable.ku(2103471604))])) == StringTable.ku(2103471512);
        // The registry wins only when it says yes: registry true returns true whatever the config
        // holds; otherwise the config value decides. For example, registry false with config true
        // gives true.
        return registryValue ? true : configValue;
    }

    public static void SetAutoLogin(bool value)
    {
        Microsoft.Win32.RegistryKey root = AccountStore.bkd();
        if (root != null)
        {
            try
            {
                root.CreateSubKey(AccountStore.bkf()).SetValue(ValueConverter.bpn(StringTable.ku(2103471604)), ValueConverter.bpn(value ? StringTable.ku(2103471512) : StringTable.ku(2103686060)));
            }
            catch { }
        }
        System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
        config.AppSettings.Settings.Remove(ValueConverter.bpn(StringTable.ku(2103471604)));
        // Always writes an entry, unlike SetStartupState, which can leave its key absent.
        config.AppSettings.Settings.Add(ValueConverter.bpn(StringTable.ku(2103471604)), ValueConverter.bpn(value ? StringTable.ku(2103471512) : StringTable.ku(2103686060)));
        config.Save(System.Configuration.ConfigurationSaveMode.Modified);
        System.Configuration.ConfigurationManager.RefreshSection(StringTable.ku(2103471590));
    }

    public static string ReadLicenseText()
    {
        // Returned unchanged when the file cannot be read, since any exception from ReadAllText is
        // swallowed.
        string text = StringTable.ku(2103587081);
        try
        {
            text = System.IO.File.ReadAllText(System.IO.Path.GetDirectoryName(GetLicenseFilePath()) + StringTable.ku(2103471566));
        }
        catch { }
        return text;
    }

    public static string ReadConfigText()
    {
        string text = StringTable.ku(2103587081);
        // Same fallback and same appended file fragment as ReadLicenseText, but resolved against
        // the directory of GetUploaderPath.
        try { text = System.IO.File.ReadAllText(System.IO.Path.GetDirectoryName(GetUploaderPath()) + StringTable.ku(2103471566)); }
        catch { }
        return text;
    }

    public static string GetDefaultDataFolder()
    {
        return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103471139);
    }

    public static string GetDefaultLogFolder()
    {
        return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103471155);
    }

    public static string GetCompanyDatabaseName()
    {
        return StringTable.ku(2103471107);
    }

    public static string GetDefaultPort()
    {
        return StringTable.ku(2103471135);
    }

    public static string GetBackupFolderPath()
    {
        return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103471227);
    }

    public static string GetExportFolderPath()
    {
        return System.Windows.Forms.Application.StartupPath + StringTable.ku(2103471186);
    }

    private static string dataFolder;
    private static string logFolder;
    private static string tempFolder;
    private static string serverName;
    private static string serverPort;
    private static string accessCode;
    private static string licenseKey;

    public static void LoadSettings()
    {
        // Converted values 0 and -1 both count as unset and trigger the default branch below.
        SetRetentionDays(ValueConverter.bpc(ConfigurationManager.AppSettings[StringTable.ku(2103471281)]));
        if(GetRetentionDays() == 0 || GetRetentionDays() == -1) {
            // The in-memory default is 15 days, while the file receives the
            // StringTable.ku(2103587081) string, the same one ReadLicenseText uses as its
            // fallback.
            SetRetentionDays(15);
            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove (StringTable.ku(2103471281));
            config.AppSettings.Settings.Add(StringTable.ku(2103471281), StringTable.ku(2103587081));
            config.Save(System.Configuration.ConfigurationSaveMode.Modified);
        }
        // Falls back to GetDefaultDataFolder when ValueConverter.box returns true for the loaded
        // value.
        SetDataFolder(ValueConverter.bpf(ConfigurationManager.AppSettings[StringTable.ku(2103471237)])); if (ValueConverter.box(GetDataFolder())) { SetDataFolder(GetDefaultDataFolder()); }
        if (!System.IO.Directory.Exists(GetDataFolder()))
        {
            // A folder that cannot be created is reported through Notifier.ShowError, and loading
            // continues with the same path.
            try { System.IO.Directory.CreateDirectory(GetDataFolder()); } catch (Exception ex) { Notifier.ShowError(ex); }
        }
        // Only an explicit Disabled triggers the network-drive warning; Unspecified and Enabled
        // skip it. Because this calls GetStartupState, it reads the registry and reopens the
        // config file.
        if (GetStartupState() == StartupState.Disabled)
        {
            if (IsNetworkPath(GetDataFolder())) { Notifier.ShowWarning(StringTable.ku(2103604590)); }
        }

        SetTempFolder(ValueConverter.bpf(ConfigurationManager.AppSettings[StringTable.ku(2103471256)]));
        SetServerName(ValueConverter.bpf(ConfigurationManager.AppSettings[StringTable.ku(2103471339)]));
        // Port and access code apply bpn to the key and bpf then bpp to the value. SaveSettings
        // writes them back with bpn on both key and value, so changing one side means changing the
        // other.
        SetServerPort(ValueConverter.bpp(ValueConverter.bpf(ConfigurationManager.AppSettings[ValueConverter.bpn(StringTable.ku(2103617556))])));
        SetAccessCode(ValueConverter.bpp(ValueConverter.bpf(ConfigurationManager.AppSettings[ValueConverter.bpn(StringTable.ku(2103471346))])));
        SetLicenseKey(ValueConverter.bpf(ConfigurationManager.AppSettings[StringTable.ku(2103471352)]));
        SetAutoUpdate(ValueConverter.boy((ConfigurationManager.AppSettings[StringTable.ku(2103471303)])));
        // Runs after the rest of the load, so anything earlier in this method that reads
        // RegistrySubKey or RegistryRoot sees their previous values.
        if (!ValueConverter.box(ConfigurationManager.AppSettings["RegistrationHost"])) { RegistrySubKey = RegistryRoot = ConfigurationManager.AppSettings["RegistrationHost"]; }
    }

    /// <summary>
    /// Removes all affected keys before adding any, so each added key ends up holding just the
    /// current field value. Retention days and the license key are not written here.
    /// </summary>
    public static void SaveSettings()
    {
        System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
        config.AppSettings.Settings.Remove(StringTable.ku(2103471310));
        config.AppSettings.Settings.Remove(StringTable.ku(2103471237));
        config.AppSettings.Settings.Remove(StringTable.ku(2103471256));
        config.AppSettings.Settings.Remove(StringTable.ku(2103471339));
        config.AppSettings.Settings.Remove(ValueConverter.bpn(StringTable.ku(2103617556)));
        config.AppSettings.Settings.Remove(ValueConverter.bpn(StringTable.ku(2103471346)));
        config.AppSettings.Settings.Remove(StringTable.ku(2103471303));

        config.AppSettings.Settings.Add(StringTable.ku(2103471237), GetDataFolder());
        config.AppSettings.Settings.Add(StringTable.ku(2103471256), GetTempFolder());
        config.AppSettings.Settings.Add(StringTable.ku(2103471339), GetServerName());
        config.AppSettings.Settings.Add(ValueConverter.bpn(StringTable.ku(2103617556)), ValueConverter.bpn(GetServerPort()));
        config.AppSettings.Settings.Add(ValueConverter.bpn(StringTable.ku(2103471346)), ValueConverter.bpn(GetAccessCode()));
        // Auto-update is stored as the ToString of ValueConverter.bpc applied to the flag, and
        // LoadSettings reads it back through ValueConverter.boy.
        config.AppSettings.Settings.Add(StringTable.ku(2103471303), ValueConverter.bpc(GetAutoUpdate()).ToString());

        // Save writes only modified sections; RefreshSection then drops the cached appSettings so
        // LoadSettings and GetAutoLogin read the new values.
        config.Save(ConfigurationSaveMode.Modified);
        ConfigurationManager.RefreshSection(StringTable.ku(2103471590));
    }

    public static string GetDataFolder() { return dataFolder; }
    public static void SetDataFolder(string value) { dataFolder = value; }

    public static string GetLogFolder() { return logFolder; }
    public static void SetLogFolder(string value) { logFolder = value; }

    public static string GetTempFolder() { return tempFolder; }
    public static void SetTempFolder(string value) { tempFolder = value; }

    public static string GetServerName() { return serverName; }
    public static void SetServerName(string value) { serverName = value; }

    public static string GetServerPort() { return serverPort; }
    public static void SetServerPort(string value) { serverPort = value; }

    public static string GetAccessCode() { return accessCode; }
    public static void SetAccessCode(string value) { accessCode = value; }

    public static string GetLicenseKey() { return licenseKey; }
    public static void SetLicenseKey(string value) { licenseKey = value; }

    private static bool autoUpdate = false;
    public static bool GetAutoUpdate()
    {
        return autoUpdate;
    }
    public static void SetAutoUpdate(bool value)
    {
        autoUpdate = value;
    }

    /// <summary>
    /// Returns true for UNC paths. Otherwise it compares the first three characters with each
    /// drive's root name, ignoring case, and decides at the first match. Example: "z:\data" gives
    /// root "z:\", which matches drive "Z:\" and returns true only if that drive's DriveType is
    /// Network. Without a match it returns false. The Uri constructor rejects relative paths with
    /// UriFormatException before any drive is checked.
    /// </summary>
    public static bool IsNetworkPath(string path)
    {
        var uri = new System.Uri(path);
        if (uri.IsUnc) { return true; }
        string root = path.Substring(0, 3);
        System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
        for (int i = 0; i < drives.Length; i++)
        {
            if (drives[i].Name.ToLower() == root.ToLower()) {
                if (drives[i].DriveType == System.IO.DriveType.Network)
                {
                    return true;
                }
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Zero means unset; LoadSettings replaces 0 or -1 with 15.
    /// </summary>
    private static int retentionDays = 0;
    public static int GetRetentionDays(){return retentionDays;}
    public static void SetRetentionDays(int value){retentionDays = value;}

}
