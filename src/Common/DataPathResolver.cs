// Connection strings of the databases: the current company database, or the master (taxonomy) database.
public static class DataPathResolver
{
    public static string GetDataDirectory()
    {
        return StringTable.ku(2103636138) + AppSettingsStore.GetLogFolder() + StringTable.ku(2103636195);
    }

    public static string GetDataDirectoryFor(bool alternate)
    {
        if (!alternate)
        {
            return GetDataDirectory();
        }
        return StringTable.ku(2103636138) + AppSettingsStore.GetBackupFolderPath() + StringTable.ku(2103636195);
    }
}
