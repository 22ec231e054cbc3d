using System;
using System.IO;
using Xunit;

// A fresh data folder with one company made the way the program makes it, from the shipped schema.
internal static class TestCompany
{
    public static string Create(string name, string code)
    {
        AppSettingsStore.LoadSettings();
        // A new GUID for each call gives each test its own data folder and database files, so no
        // test sees another's rows.
        string dataFolder = Path.Combine(Path.GetTempPath(), "alsavel-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataFolder);
        AppSettingsStore.SetDataFolder(dataFolder);
        StartupTasks.CreateDatabaseFiles();
        string file;
        Assert.True(SqlEscaper.TryCreateIdentifier(name, code, out file), file);
        return file;
    }
}
