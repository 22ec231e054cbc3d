// Backs up a company: its database file packed into one zip file, which the restore reads back.
public static class FileExporter
{
    public static void Export(string source, string target)
    {
        if (!System.IO.File.Exists(source))
        {
            Notifier.ShowWarning("There is no company database to back up: " + source);
            return;
        }
        if (ZipBackup.CompressFile(source, target))
        {
            Notifier.ShowInformation("The company is backed up to " + target);
        }
        else
        {
            Notifier.ShowError("The company could not be backed up to " + target);
        }
    }
}
