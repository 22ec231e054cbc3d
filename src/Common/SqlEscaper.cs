/*
 * Company helpers work on the data folder from AppSettingsStore: LoadRecordTable scans its
 * subfolders for company databases, LoadCompanyLibrary reshapes that table for the backup form,
 * and TryCreateIdentifier makes a new folder and runs the schema script through CreateDatabase and
 * SplitScript. Each database is reached through ProviderFactory with its file path wrapped into a
 * connection string, and a failed database call is detected by reading GetConnectionString() right
 * after it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

// Escapes values placed between quotes in SQL and DataTable filters, and the company library helpers.
public static class SqlEscaper
{
    /// <summary>
    /// A null value becomes an empty string; only single quotes are escaped, e.g. it's becomes
    /// it''s.
    /// </summary>
    public static string Escape(string value)
    {
        return value == null ? string.Empty : value.Replace("'", "''");
    }



    // The companies: one row for each folder of the data folder that holds a company database,
    // read from the company row of that database.
    public static DataTable LoadRecordTable()
    {
        DataTable records = new DataTable();
        // The same company name goes into the second, third and fourth columns; the first and
        // fifth come from the company row and the sixth holds the database file path.
        int[] columns = { 2103681482, 2103670945, 2103662254, 2103621010, 2103631704, 2103681497 };
        foreach (int id in columns)
        {
            AddColumn(records, StringTable.Get(id), typeof(string));
        }
        string dataFolder = AppSettingsStore.GetDataFolder();
        // A blank or missing data folder gives the table with its columns but no rows.
        if (ValueConverter.box(dataFolder) || !Directory.Exists(dataFolder))
        {
            return records;
        }
        string[] folders = Directory.GetDirectories(dataFolder);
        // Sorted case-insensitively, so the order does not depend on how the file system
        // enumerates folders.
        Array.Sort(folders, StringComparer.OrdinalIgnoreCase);
        foreach (string folder in folders)
        {
            string file = Path.Combine(folder, AppSettingsStore.GetCompanyDatabaseName());
            // Folders without the company database file are skipped, as are databases whose
            // company query fails (null) or returns no rows.
            if (!File.Exists(file))
            {
                continue;
            }
            IDatabase database = ProviderFactory.CreateProvider(StringTable.ku(2103636138) + file + StringTable.ku(2103636195));
            DataTable company = database.QueryTable(StringTable.Get(2103682295));
            if (company == null || company.Rows.Count == 0)
            {
                continue;
            }
            // Only the first company row of each database is used.
            DataRow source = company.Rows[0];
            // ColumnText gives empty for a column the company row lacks, so an older database
            // still yields a row.
            string name = ColumnText(source, 2103670945);
            DataRow row = records.NewRow();
            row[StringTable.Get(2103681482)] = ColumnText(source, 2103662269);
            row[StringTable.Get(2103670945)] = name;
            row[StringTable.Get(2103662254)] = name;
            row[StringTable.Get(2103621010)] = name;
            row[StringTable.Get(2103631704)] = ColumnText(source, 2103631704);
            row[StringTable.Get(2103681497)] = file;
            records.Rows.Add(row);
        }
        return records;
    }

    // The company library as the backup and restore form reads it: one row for each company database.
    public static DataTable LoadCompanyLibrary()
    {
        DataTable records = LoadRecordTable();
        DataTable library = new DataTable();
        string[] names = { "DEI_Type", "ProRata_Key", "Fk_Dei_DeiId", "InstanceFile", "na9c0e051a6305473", "na7027c4579a19898", StringTable.ku(2103445992) };
        foreach (string name in names)
        {
            AddColumn(library, name, typeof(string));
        }
        AddColumn(library, "nfdcbb4f4225578da", typeof(bool));
        foreach (DataRow record in records.Rows)
        {
            // Values are copied from the record table, the name, the code column and the file path
            // each landing in two columns; the bool column starts false.
            DataRow row = library.NewRow();
            row["DEI_Type"] = record[StringTable.Get(2103670945)];
            row["ProRata_Key"] = record[StringTable.Get(2103631704)];
            row["Fk_Dei_DeiId"] = record[StringTable.Get(2103681482)];
            row["InstanceFile"] = record[StringTable.Get(2103681497)];
            row["na9c0e051a6305473"] = record[StringTable.Get(2103670945)];
            row["na7027c4579a19898"] = record[StringTable.Get(2103631704)];
            row[StringTable.ku(2103445992)] = record[StringTable.Get(2103681497)];
            row["nfdcbb4f4225578da"] = false;
            library.Rows.Add(row);
        }
        return library;
    }

    // The folder of a company in the data folder: its name, and its code or tag in brackets.
    public static string CompanyFolder(string name, string tag)
    {
        // Characters not allowed in Windows file names become '_', e.g. name "A/B" with tag "X"
        // gives the folder "A_B (X)" under the data folder.
        string folder = FolderName(name);
        if (!ValueConverter.box(tag))
        {
            folder = folder + " (" + FolderName(tag) + ")";
        }
        return Path.Combine(AppSettingsStore.GetDataFolder(), folder);
    }

    // Makes the folder and the database of a new company from the shipped schema script. On success the
    // identifier is the path of the new company database; otherwise it is the message saying why not.
    public static bool TryCreateIdentifier(string name, string code, out string identifier)
    {
        string folder = CompanyFolder(name, code);
        string script = Path.Combine(Path.Combine(Application.StartupPath, "Database"), "CompanyDatabase.sql");
        // The folder must not exist yet, so two companies with the same name and code cannot share
        // one.
        if (Directory.Exists(folder))
        {
            identifier = "A company folder of this name already exists: " + folder;
            return false;
        }
        if (!File.Exists(script))
        {
            identifier = "The company database script is missing: " + script;
            return false;
        }
        string file = Path.Combine(folder, AppSettingsStore.GetCompanyDatabaseName());
        try
        {
            Directory.CreateDirectory(folder);
            CreateDatabase(file, script);
            // The new database becomes the current one only after its script has run without
            // error.
            AppSettingsStore.SetLogFolder(file);
            identifier = file;
            return true;
        }
        catch (Exception ex)
        {
            // On failure the half-made folder is removed with its contents so a retry does not hit
            // the exists check; an error in that cleanup is ignored and the original message is
            // returned.
            try
            {
                Directory.Delete(folder, true);
            }
            catch
            {
            }
            identifier = ex.Message;
            return false;
        }
    }

    // Makes a database file from SQL scripts shipped with the program, statement by statement.
    public static void CreateDatabase(string file, params string[] scripts)
    {
        IDatabase database = ProviderFactory.CreateProvider(StringTable.ku(2103636138) + file + StringTable.ku(2103636195));
        foreach (string script in scripts)
        {
            foreach (string statement in SplitScript(File.ReadAllText(script)))
            {
                // ExecuteCommand reports failure through the stored message, not an exception, so
                // the message is checked after each statement and raised with the failed
                // statement; statements already run stay applied.
                database.ExecuteCommand(statement);
                if (!ValueConverter.box(database.GetConnectionString()))
                {
                    throw new InvalidOperationException(database.GetConnectionString() + "\n" + statement);
                }
            }
        }
    }

    // The statements of a script: ended by ';' or by a line holding only GO; '--' comments dropped.
    private static List<string> SplitScript(string script)
    {
        List<string> statements = new List<string>();
        StringBuilder statement = new StringBuilder();
        // quoted tracks whether the scan is inside a '...' literal and carries across line breaks,
        // so ';', '--' and GO inside a multi-line string stay text.
        bool quoted = false;
        foreach (string line in script.Replace("\r", string.Empty).Split('\n'))
        {
            if (!quoted && line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
            {
                AddStatement(statements, statement);
                continue;
            }
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                // Outside a literal, '--' drops the rest of the line.
                if (!quoted && c == '-' && i + 1 < line.Length && line[i + 1] == '-')
                {
                    break;
                }
                if (c == '\'')
                {
                    // A doubled quote inside a literal toggles twice and leaves quoted unchanged,
                    // so 'it''s' is read as one literal.
                    quoted = !quoted;
                }
                if (!quoted && c == ';')
                {
                    AddStatement(statements, statement);
                    // The ';' itself is not added to the statement.
                    continue;
                }
                statement.Append(c);
            }
            // Line breaks are kept, so a statement keeps its layout.
            statement.Append('\n');
        }
        // Flushes the text after the last ';' or GO, so a script need not end with a terminator.
        AddStatement(statements, statement);
        return statements;
    }

    private static void AddStatement(List<string> statements, StringBuilder statement)
    {
        // Blank pieces, such as the text between two consecutive ';', are dropped.
        if (statement.ToString().Trim().Length > 0)
        {
            statements.Add(statement.ToString().Trim());
        }
        statement.Length = 0;
    }

    private static string FolderName(string text)
    {
        StringBuilder name = new StringBuilder(ValueConverter.bpf(text).Trim());
        foreach (char c in "\\/:*?\"<>|")
        {
            name.Replace(c, '_');
        }
        // A null or empty text gives "_" so the folder name is never empty.
        return name.Length == 0 ? "_" : name.ToString();
    }

    private static string ColumnText(DataRow row, int id)
    {
        string column = StringTable.Get(id);
        return row.Table.Columns.Contains(column) ? ValueConverter.bpf(row[column]) : string.Empty;
    }

    private static void AddColumn(DataTable table, string name, Type type)
    {
        // An existing column name is skipped, so a repeated name does not throw.
        if (!table.Columns.Contains(name))
        {
            table.Columns.Add(name, type);
        }
    }
}
