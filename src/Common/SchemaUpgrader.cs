/*
 * Runs fixed series of database statements, some only when a stored version string is behind the
 * one the program holds, and copies company rows from other files into new per-company files.
 * UpgradeOnce and UpgradeAllDirectories both run BackUp, then the version-gated ItemMaster,
 * ResultReport and TagMaster steps, then the Setting step; only UpgradeOnce also runs the
 * ErrorList step. IsNeedToUpgrade must run before AlterDataBaseTagMaster because it fills
 * arrCurrVersion, which that step reads. Most statements come from StringTable.ku by numeric id
 * and go through the shared dbAdmin provider, many via ExecuteStatements.
 * UpgradeMatchingDirectories drives CopyCompanies, which uses GetCommonColumns and InsertLevels to
 * fill each new file.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Each instance holds its own provider, while the record of processed folders in DictUpgrade is
/// shared by every instance.
/// </summary>
sealed class SchemaUpgrader
{
    /// <summary>
    /// Created once per instance with the no-argument CreateProvider call; the upgrade steps and
    /// BackUp send their statements through it, while CopyCompanies opens its own providers for the
    /// source and destination files.
    /// </summary>
    IDatabase dbAdmin = ProviderFactory.CreateProvider();

    /// <summary>
    /// Filled by IsNeedToUpgrade from the dot-split stored version; it starts empty, so if
    /// AlterDataBaseTagMaster ran first it would see Length 0 and run its statements.
    /// </summary>
    string[] arrCurrVersion = new string[0];

    public SchemaUpgrader()
    { }

    /// <summary>
    /// Static, so it is shared across instances for the life of the process; keys are log-folder
    /// values already handled by UpgradeOnce, and the stored values are never read.
    /// </summary>
    private static Dictionary<string, string> DictUpgrade = new Dictionary<string,string>();
                                
    /// <summary>
    /// Upgrades the current log-folder target at most once per process. The key is recorded only
    /// after every step has finished, so an exception in any step leaves it unrecorded and the next
    /// call starts again from BackUp.
    /// </summary>
    public void UpgradeOnce()
    {
        // Returns without doing any work when ValueConverter.box accepts the log-folder value.
        if (ValueConverter.box(AppSettingsStore.GetLogFolder()) == true )
            return ;

        if (  DictUpgrade.ContainsKey(AppSettingsStore.GetLogFolder()) )
            return;

        BackUp();

        // The three version-gated steps run only when IsNeedToUpgrade reports the stored version
        // as lower; that call also fills arrCurrVersion for AlterDataBaseTagMaster.
        if(IsNeedToUpgrade() == true)
        {
            AlterDataBaseItemMaster();
            AlterDataBaseResultReport();
            AlterDataBaseTagMaster();
        }
        // These two steps run on every first call for a folder, whatever the version comparison
        // returned.
        AlterDataBaseSetting();
        AlterDataBaseErrorList();

        DictUpgrade[AppSettingsStore.GetLogFolder() ] = string.Empty;
    }

    /// <summary>
    /// Walks each immediate subdirectory of the data folder and upgrades the company database file
    /// found there. Unlike UpgradeOnce it neither checks nor updates DictUpgrade and does not run
    /// AlterDataBaseErrorList. DirectoryInfo.GetDirectories throws DirectoryNotFoundException when
    /// the data folder does not exist.
    /// </summary>
    public void UpgradeAllDirectories()
    {
        DirectoryInfo oDirMyCompany = new DirectoryInfo(AppSettingsStore.GetDataFolder());
        foreach (DirectoryInfo oDir in oDirMyCompany.GetDirectories())
        {
            string strFile = Path.Combine(oDir.FullName, AppSettingsStore.GetCompanyDatabaseName());
            if (File.Exists(strFile) == true)
            {
                // The file path is stored as the log-folder setting before the steps run;
                // subdirectories without the file are skipped and leave the setting as it was.
                AppSettingsStore.SetLogFolder(strFile);

                BackUp();

                if (IsNeedToUpgrade() == true)
                {
                    AlterDataBaseItemMaster();
                    AlterDataBaseResultReport();
                    AlterDataBaseTagMaster();
                }
                AlterDataBaseSetting();
            }
        }
    }

    /// <summary>
    /// Returns true when the stored version is below the one taken from
    /// AppSettingsStore.ConfigFileName, comparing the three dot-separated parts in order after
    /// ValueConverter.bpc. For example, if bpc gives 2, 1, 0 for the program and 2, 0, 9 for the
    /// database, the first test fails, the second finds equal first parts and 1 above 0, and the
    /// method returns true. Equal or higher stored versions return false.
    /// </summary>
    private bool IsNeedToUpgrade()
    {
        string strCurVersion = AppSettingsStore.ConfigFileName;
        string[] arrPrgVersion = strCurVersion.Split(new char[] { '.' });
        //a.b.c
        string strSql = StringTable.ku(2103657581);
        // The scalar result is passed through ValueConverter.bpf before it is split on dots.
        string strDBVersion = ValueConverter.bpf(dbAdmin.QueryScalar(strSql));
        // Kept in the field rather than a local so AlterDataBaseTagMaster can reuse the parts.
        arrCurrVersion = strDBVersion.Split(new char[] { '.' });

        // A stored version with fewer than three parts counts as needing the upgrade, which also
        // guards the index reads below. If the earlier parts match, reading arrPrgVersion[1] or
        // [2] throws IndexOutOfRangeException when the program string has fewer parts.
        if (arrCurrVersion.Length < 3)
            return true;
        if (ValueConverter.bpc(arrPrgVersion[0]) > ValueConverter.bpc(arrCurrVersion[0]))
            return true;
        // The second part decides only when the first parts match; a higher stored first part
        // falls through every test to false.
        if (ValueConverter.bpc(arrPrgVersion[0]) == ValueConverter.bpc(arrCurrVersion[0]))
            if (ValueConverter.bpc(arrPrgVersion[1]) > ValueConverter.bpc(arrCurrVersion[1]))
                return true;
        if (ValueConverter.bpc(arrPrgVersion[0]) == ValueConverter.bpc(arrCurrVersion[0]))
            if (ValueConverter.bpc(arrPrgVersion[1]) == ValueConverter.bpc(arrCurrVersion[1]))
                if (ValueConverter.bpc(arrPrgVersion[2]) > ValueConverter.bpc(arrCurrVersion[2]))
                    return true;
        // Reached when the stored version equals or exceeds the program's, part by part.
        return false;
    }

    #region Upgrade method

    private void AlterDataBaseItemMaster()
    {
    }

    /// <summary>
    /// Runs a probe query and, if QueryTable returns null, a follow-up statement; then a fixed
    /// list, one statement built around AppSettingsStore.ConfigFileName and one more fixed
    /// statement, in that order.
    /// </summary>
    private void AlterDataBaseResultReport()
    {
        string strSql = StringTable.ku(2103657559);
        DataTable DTTemp = dbAdmin.QueryTable(strSql);
        // Only a null result triggers the follow-up; an empty table does not.
        if (DTTemp == null)
        {
            strSql = StringTable.ku(2103657660);
            dbAdmin.ExecuteCommand(strSql);
        }

        ExecuteStatements(2103656877, 2103656934, 2103656483, 2103656473, 2103656530, 2103656587, 2103656700);

        // ConfigFileName is the same string IsNeedToUpgrade splits for the program version; here
        // it sits between two fixed fragments.
        strSql = StringTable.ku(2103656670) + AppSettingsStore.ConfigFileName + StringTable.ku(2103657230);
        dbAdmin.ExecuteCommand(strSql);

        ExecuteStatements(2103657237);
    }

    /// <summary>
    /// Runs its four statements only for stored versions with fewer than three parts, or whose
    /// parts after bpc are 1, 0 and at most 4; for example parts 1, 0, 3 qualify and 1, 1, 0 do
    /// not.
    /// </summary>
    private void AlterDataBaseTagMaster()
    {
        // && binds tighter than ||, and the Length test is checked first and short-circuits, so
        // the index reads happen only when three parts exist.
        if (arrCurrVersion.Length < 3 ||
            ValueConverter.bpc(arrCurrVersion[0]) == 1 && ValueConverter.bpc(arrCurrVersion[1]) == 0 && ValueConverter.bpc(arrCurrVersion[2]) <= 4)
        {
            ExecuteStatements(2103657290, 2103657359, 2103657468, 2103657005);
        }
    }

    /// <summary>
    /// Runs a fixed list, then three check-then-insert pairs where a statement runs only if its
    /// probe returned no rows, then one more query and a statement gated on the connection string.
    /// </summary>
    private void AlterDataBaseSetting()
    {
        string strSql = "";
        DataTable DTTemp;

        ExecuteStatements(2103658620, 2103658721, 2103659265, 2103659426, 2103659459, 2103659039, 2103659198);

        strSql = StringTable.ku(2103659231);
        DTTemp = dbAdmin.QueryTable(strSql);
        if (DTTemp.Rows.Count == 0)
        {
            strSql = StringTable.ku(2103661850);
            dbAdmin.ExecuteCommand(strSql);
        }

        strSql = StringTable.ku(2103661960);
        DTTemp = dbAdmin.QueryTable(strSql);
        if (DTTemp.Rows.Count == 0)
        {
            strSql = StringTable.ku(2103662027);
            dbAdmin.ExecuteCommand(strSql);
        }

        strSql = StringTable.ku(2103661634);
        DTTemp = dbAdmin.QueryTable(strSql);
        // This probe treats a null table the same as an empty one.
        if (DTTemp == null || DTTemp.Rows.Count <= 0)
        {
            strSql = StringTable.ku(2103661719);
            dbAdmin.ExecuteCommand(strSql);
        }

        strSql = StringTable.ku(2103662394);
        dbAdmin.QueryTable(strSql);

        // The last statement is skipped when GetConnectionString returns an empty string.
        if (dbAdmin.GetConnectionString() != string.Empty)
        {
            strSql = StringTable.ku(2103662434);
            dbAdmin.ExecuteCommand(strSql);
        }
    }

    /// <summary>
    /// Runs a statement built from the host name and user agent, a fixed list, and then up to three
    /// blocks, each gated on a probe query returning at least one row.
    /// </summary>
    private void AlterDataBaseErrorList()
    {
        string strSql = "";

        strSql = StringTable.ku(2103663220) + AppSettingsStore.GetHostName() + StringTable.ku(2103663269) +
            AppSettingsStore.GetUserAgent() + StringTable.ku(2103599985);
        dbAdmin.ExecuteCommand(strSql);

        ExecuteStatements(2103663314, 2103649707, 2103649323, 2103649441, 2103650228, 2103648592, 2103649084, 2103651409, 2103650682);

        // The first block reads change rows through a second provider and replays each change
        // against dbAdmin.
        if (dbAdmin.QueryTable(StringTable.ku(2103650390)).Rows.Count > 0)
        {
            // CreateProvider(true) gives a separate provider used only to read dtChanges; every
            // write in this block still goes through dbAdmin.
            IDatabase dbMaster = ProviderFactory.CreateProvider(true);
            strSql = StringTable.ku(2103650536);
            DataTable dtChanges = dbMaster.QueryTable(strSql);
            for (int i = 0; i < dtChanges.Rows.Count; i++)
            {
                DataRow row = dtChanges.Rows[i];
                // The kind is upper-cased before the case-sensitive comparisons below, and a row
                // whose kind matches none of the four values runs no statement.
                string strKind = ValueConverter.bpf(row[StringTable.ku(2103650513)]).ToUpper();
                string strOld = ValueConverter.bpg(row[StringTable.ku(2103651097)]);
                string strNew;

                if (strKind == StringTable.ku(2103651105))
                {
                    strSql = StringTable.ku(2103651118) + strOld + StringTable.ku(2103651178) +
                        ValueConverter.bpg(row[StringTable.ku(2103651137)]) + StringTable.ku(2103599985);
                    dbAdmin.ExecuteCommand(strSql);

                    strSql = StringTable.ku(2103651154) + ValueConverter.bpg(row[StringTable.ku(2103651097)]) + StringTable.ku(2103651261) +
                        ValueConverter.bpg(row[StringTable.ku(2103651137)]) + StringTable.ku(2103599985);
                    dbAdmin.ExecuteCommand(strSql);
                }
                else if (strKind == StringTable.ku(2103651227))
                {
                    // This branch rewrites text in the rows of two queries before its closing
                    // statement.
                    strSql = StringTable.ku(2103651296) + ValueConverter.bpg(row[StringTable.ku(2103650865)]) + StringTable.ku(2103623368);
                    DataTable dtRows = dbAdmin.QueryTable(strSql);
                    for (int j = 0; j < dtRows.Rows.Count; j++)
                    {
                        // The search text and the replacement both end with the same suffix, so
                        // only occurrences of the old value followed by that suffix are replaced.
                        strNew = ValueConverter.bpf(dtRows.Rows[j][StringTable.ku(2103608933)]).Replace(
                            ValueConverter.bpf(row[StringTable.ku(2103650865)]) + StringTable.ku(2103630156),
                            ValueConverter.bpf(row[StringTable.ku(2103650818)]) + StringTable.ku(2103630156));
                        // Rows are updated one at a time, matched by the value of another column,
                        // so one statement runs per returned row.
                        strSql = StringTable.ku(2103650835) + ValueConverter.bpg(strNew) + StringTable.ku(2103650883) +
                            ValueConverter.bpf(dtRows.Rows[j][StringTable.ku(2103637442)]) + StringTable.ku(2103599985);
                        dbAdmin.ExecuteCommand(strSql);
                    }

                    strSql = StringTable.ku(2103650905) + ValueConverter.bpg(row[StringTable.ku(2103650865)]) + StringTable.ku(2103623368);
                    dtRows = dbAdmin.QueryTable(strSql);
                    for (int j = 0; j < dtRows.Rows.Count; j++)
                    {
                        strNew = ValueConverter.bpf(dtRows.Rows[j][StringTable.ku(2103617755)]).Replace(
                            ValueConverter.bpf(row[StringTable.ku(2103650865)]) + StringTable.ku(2103630156),
                            ValueConverter.bpf(row[StringTable.ku(2103650818)]) + StringTable.ku(2103630156));
                        strSql = StringTable.ku(2103651042) + ValueConverter.bpg(strNew) + StringTable.ku(2103650883) +
                            ValueConverter.bpf(dtRows.Rows[j][StringTable.ku(2103637442)]) + StringTable.ku(2103599985);
                        dbAdmin.ExecuteCommand(strSql);
                    }

                    // After both rewrites, a statement built from the old value and a third column
                    // runs.
                    strSql = StringTable.ku(2103651020) + ValueConverter.bpg(row[StringTable.ku(2103651097)]) + StringTable.ku(2103653694) +
                        ValueConverter.bpg(row[StringTable.ku(2103651137)]) + StringTable.ku(2103599985);
                    dbAdmin.ExecuteCommand(strSql);
                }
                else if (strKind == StringTable.ku(2103653652))
                {
                    // Starts with the same statement that ends the previous branch, then runs a
                    // second one built from the same two values.
                    strSql = StringTable.ku(2103651020) + ValueConverter.bpg(row[StringTable.ku(2103651097)]) + StringTable.ku(2103653694) +
                        ValueConverter.bpg(row[StringTable.ku(2103651137)]) + StringTable.ku(2103599985);
                    dbAdmin.ExecuteCommand(strSql);

                    strSql = StringTable.ku(2103653729) + ValueConverter.bpg(row[StringTable.ku(2103651097)]) + StringTable.ku(2103653694) +
                        ValueConverter.bpg(row[StringTable.ku(2103651137)]) + StringTable.ku(2103599985);
                    dbAdmin.ExecuteCommand(strSql);
                }
                else if (strKind == StringTable.ku(2103653708))
                {
                    // Runs a different first statement, then the shared statement with a different
                    // closing fragment.
                    strSql = StringTable.ku(2103653720) + ValueConverter.bpg(row[StringTable.ku(2103651097)]) + StringTable.ku(2103653770) +
                        ValueConverter.bpg(row[StringTable.ku(2103651137)]) + StringTable.ku(2103599985);
                    dbAdmin.ExecuteCommand(strSql);

                    strSql = StringTable.ku(2103651020) + ValueConverter.bpg(row[StringTable.ku(2103651097)]) + StringTable.ku(2103653694) +
                        ValueConverter.bpg(row[StringTable.ku(2103651137)]) + StringTable.ku(2103653856);
                    dbAdmin.ExecuteCommand(strSql);
                }
            }

            ExecuteStatements(2103653885, 2103653973, 2103652774);

            strSql = StringTable.ku(2103652500);
            DataTable dtFormulas = dbAdmin.QueryTable(strSql);
            for (int i = 0; i < dtFormulas.Rows.Count; i++)
            {
                DataRow rowFormula = dtFormulas.Rows[i];
                // Only values that lack a marker substring and are not accepted by box are
                // rewritten: trimmed, one substring replaced, a suffix appended, then written back
                // row by row.
                if (!ValueConverter.bpf(rowFormula[StringTable.ku(2103617755)]).Contains(StringTable.ku(2103653247)) &&
                    !ValueConverter.box(rowFormula[StringTable.ku(2103617755)]))
                {
                    string strFormula = ValueConverter.bpf(rowFormula[StringTable.ku(2103617755)]).Trim().Replace(
                        StringTable.ku(2103606251), StringTable.ku(2103653295)) + StringTable.ku(2103653348);
                    strSql = StringTable.ku(2103652898) + ValueConverter.bpg(strFormula) + StringTable.ku(2103652961) +
                        ValueConverter.bpf(rowFormula[StringTable.ku(2103637442)]) + StringTable.ku(2103599985);
                    dbAdmin.ExecuteCommand(strSql);
                }
            }

            ExecuteStatements(2103652945, 2103655901, 2103656379, 2103654679, 2103654649);
        }

        // The second block starts with a statement built from the default host, then runs a long
        // fixed list in the given order.
        if (dbAdmin.QueryTable(StringTable.ku(2103655209)).Rows.Count > 0)
        {
            strSql = StringTable.ku(2103663220) + AppSettingsStore.GetDefaultHost() + StringTable.ku(2103655255);
            dbAdmin.ExecuteCommand(strSql);

            ExecuteStatements(2103655094, 2103641395, 2103641534, 2103641248, 2103641944, 2103641670, 2103640444, 2103640154,
                2103641004, 2103640716, 2103643646, 2103643928, 2103643678, 2103642392, 2103642186, 2103643054,
                2103642818, 2103645198, 2103646004, 2103645726, 2103644486, 2103644240, 2103645012, 2103644746,
                2103647569, 2103647348, 2103648109, 2103647764, 2103646483, 2103646314, 2103647101, 2103646814,
                2103698825, 2103699236, 2103698987, 2103697702, 2103697425, 2103698294, 2103698059, 2103700944,
                2103700735, 2103701026, 2103699723, 2103699478, 2103700251, 2103699978, 2103702802);
        }

        // The third block runs two statements only when its probe returns rows.
        if (dbAdmin.QueryTable(StringTable.ku(2103702868)).Rows.Count > 0)
        {
            ExecuteStatements(2103702978, 2103702630);
        }
    }

    #endregion

    /// <summary>
    /// Looks under the default log folder for subdirectories that hold a file named from a fixed
    /// fragment and the default port, and copies companies from each. Returns true when at least
    /// one CopyCompanies call copied something; a missing root gives false without throwing.
    /// </summary>
    public bool UpgradeMatchingDirectories(DataTable dtRegistered)
    {
        DirectoryInfo oDirRoot = new DirectoryInfo(AppSettingsStore.GetDefaultLogFolder());
        bool bCopied = false;
        if (!oDirRoot.Exists) return bCopied;
        foreach (DirectoryInfo oDir in oDirRoot.GetDirectories())
        {
            // The path is built by plain concatenation, so the fixed fragment must supply any
            // separator.
            string strFile = oDir.FullName + StringTable.ku(2103631726) + AppSettingsStore.GetDefaultPort();
            // && short-circuits, so CopyCompanies runs only for existing files, and every
            // subdirectory is processed even after one succeeds.
            if (File.Exists(strFile) && CopyCompanies(dtRegistered, strFile))
                bCopied = true;
        }
        return bCopied;
    }

    /// <summary>
    /// For each company row in the source file that is not already in dtRegistered, creates a
    /// folder, copies the file at GetExportFolderPath into it and fills it by running copy
    /// statements on the source connection that name the destination file. Returns true once any
    /// company is copied.
    /// </summary>
    private bool CopyCompanies(DataTable dtRegistered, string strSourceFile)
    {
        string strSql = StringTable.ku(2103662145);
        // Source and destination providers are both opened with the same fixed fragments around a
        // file path.
        string strConnection = StringTable.ku(2103636138) + strSourceFile + StringTable.ku(2103636195);
        IDatabase dbSource = ProviderFactory.CreateProvider(strConnection);
        DataTable dtCompanies = dbSource.QueryTable(strSql);
        string strDateFormat = StringTable.ku(2103661384);
        bool bCopied = false;

        for (int i = 0; i < dtCompanies.Rows.Count; i++)
        {
            DataRow rowCompany = dtCompanies.Rows[i];
            // DataTable.Select with the escaped value as filter text; any match means the company
            // is already registered and is skipped.
            if (dtRegistered.Select(StringTable.ku(2103662242) + SqlEscaper.Escape(ValueConverter.bpf(rowCompany[StringTable.ku(2103631704)])) + StringTable.ku(2103599985)).Length > 0)
                continue;

            string strDir = SqlEscaper.CompanyFolder(ValueConverter.bpf(rowCompany[StringTable.ku(2103662254)]), ValueConverter.bpf(rowCompany[StringTable.ku(2103631704)]));
            // CreateDirectory does nothing if the folder exists, but File.Copy without an
            // overwrite flag throws IOException when the destination file is already there, and
            // that exception leaves this method.
            Directory.CreateDirectory(strDir);
            string strDestFile = Path.Combine(strDir, AppSettingsStore.GetCompanyDatabaseName());
            File.Copy(AppSettingsStore.GetExportFolderPath(), strDestFile);
            IDatabase dbDest = ProviderFactory.CreateProvider(StringTable.ku(2103636138) + strDestFile + StringTable.ku(2103636195));

            string strColumns = string.Empty;
            string strCompanyKey = ValueConverter.bpf(rowCompany[StringTable.ku(2103662269)]);

            // Each copy uses only the columns that both files have for that table, so the
            // statement stays valid when the two schemas differ; the same list is used on both
            // sides of the copy.
            strColumns = GetCommonColumns(dbDest, dbSource, StringTable.ku(2103662220));
            strSql = StringTable.ku(2103662307) + strDestFile + StringTable.ku(2103662276) + strColumns + StringTable.ku(2103660845) + strColumns +
                StringTable.ku(2103660820) + strCompanyKey + StringTable.ku(2103599985);
            dbSource.ExecuteCommand(strSql);

            // A statement on the destination runs before each of the next three copies; the copy
            // itself always goes through dbSource with strDestFile inside the text.
            strSql = StringTable.ku(2103660889);
            dbDest.ExecuteCommand(strSql);
            strColumns = GetCommonColumns(dbDest, dbSource, StringTable.ku(2103660985));
            strSql = StringTable.ku(2103662307) + strDestFile + StringTable.ku(2103660941) + strColumns + StringTable.ku(2103660845) + strColumns + StringTable.ku(2103661051);
            dbSource.ExecuteCommand(strSql);

            strSql = StringTable.ku(2103660584);
            dbDest.ExecuteCommand(strSql);
            strColumns = GetCommonColumns(dbDest, dbSource, StringTable.ku(2103660548));
            strSql = StringTable.ku(2103662307) + strDestFile + StringTable.ku(2103660564) + strColumns + StringTable.ku(2103660845) + strColumns + StringTable.ku(2103660670);
            dbSource.ExecuteCommand(strSql);

            strSql = StringTable.ku(2103660719);
            dbDest.ExecuteCommand(strSql);
            strColumns = GetCommonColumns(dbDest, dbSource, StringTable.ku(2103660681));
            strSql = StringTable.ku(2103662307) + strDestFile + StringTable.ku(2103660702) + strColumns + StringTable.ku(2103660845) + strColumns + StringTable.ku(2103660741);
            dbSource.ExecuteCommand(strSql);

            // Three destination statements differ only in the value between the date range and the
            // closing fragment; all dates use strDateFormat so they match the text form used
            // throughout this method.
            strSql = StringTable.ku(2103661370) + AppSettingsStore.GetStartDate().ToString(strDateFormat) + StringTable.ku(2103661406) +
                AppSettingsStore.GetEndDate().ToString(strDateFormat) + StringTable.ku(2103661490) + AppSettingsStore.GetAssemblyName() + StringTable.ku(2103661449);
            dbDest.ExecuteCommand(strSql);
            strSql = StringTable.ku(2103661370) + AppSettingsStore.GetStartDate().ToString(strDateFormat) + StringTable.ku(2103661406) +
                AppSettingsStore.GetEndDate().ToString(strDateFormat) + StringTable.ku(2103661490) + AppSettingsStore.GetHostName() + StringTable.ku(2103661562);
            dbDest.ExecuteCommand(strSql);
            strSql = StringTable.ku(2103661370) + AppSettingsStore.GetStartDate().ToString(strDateFormat) + StringTable.ku(2103661406) +
                AppSettingsStore.GetEndDate().ToString(strDateFormat) + StringTable.ku(2103661490) + AppSettingsStore.GetDefaultHost() + StringTable.ku(2103661078);
            dbDest.ExecuteCommand(strSql);

            // For each item, four tables are copied for the item and its period, then a period is
            // ensured and a link row plus level rows are written.
            DataTable dtItems = dbSource.QueryTable(StringTable.ku(2103661170) + strCompanyKey + StringTable.ku(2103599985));
            for (int j = 0; j < dtItems.Rows.Count; j++)
            {
                DataRow rowItem = dtItems.Rows[j];
                string strItemId = ValueConverter.bpf(rowItem[StringTable.ku(2103579794)]);
                // strPeriodId and bSkipPeriod come from two scalar queries keyed by the item id.
                string strPeriodId = ValueConverter.bpf(dbSource.QueryScalar(StringTable.ku(2103661222) + strItemId + StringTable.ku(2103664058)));
                bool bSkipPeriod = ValueConverter.boy(dbSource.QueryScalar(StringTable.ku(2103664027) + strItemId + StringTable.ku(2103599985)));

                strColumns = GetCommonColumns(dbDest, dbSource, StringTable.ku(2103664088));
                strSql = StringTable.ku(2103662307) + strDestFile + StringTable.ku(2103663674) + strColumns + StringTable.ku(2103660845) + strColumns +
                    StringTable.ku(2103663726) + strItemId + StringTable.ku(2103663804) + strPeriodId + StringTable.ku(2103599985);
                dbSource.ExecuteCommand(strSql);

                strColumns = GetCommonColumns(dbDest, dbSource, StringTable.ku(2103663770));
                strSql = StringTable.ku(2103662307) + strDestFile + StringTable.ku(2103663859) + strColumns + StringTable.ku(2103660845) + strColumns +
                    StringTable.ku(2103663838) + strItemId + StringTable.ku(2103664491) + strPeriodId + StringTable.ku(2103664449);
                dbSource.ExecuteCommand(strSql);

                strColumns = GetCommonColumns(dbDest, dbSource, StringTable.ku(2103664617));
                strSql = StringTable.ku(2103662307) + strDestFile + StringTable.ku(2103664579) + strColumns + StringTable.ku(2103660845) + strColumns +
                    StringTable.ku(2103664175) + strItemId + StringTable.ku(2103664245) + strPeriodId + StringTable.ku(2103599985);
                dbSource.ExecuteCommand(strSql);

                strColumns = GetCommonColumns(dbDest, dbSource, StringTable.ku(2103664205));
                strSql = StringTable.ku(2103662307) + strDestFile + StringTable.ku(2103664289) + strColumns + StringTable.ku(2103660845) + strColumns +
                    StringTable.ku(2103664271) + strItemId + StringTable.ku(2103657230);
                dbSource.ExecuteCommand(strSql);

                bool bPeriodAdded = false;
                string strPeriodKey = string.Empty;
                // If the period row is not yet in the destination it is copied from the source and
                // read again, so dtPeriod holds it when that copy succeeded.
                DataTable dtPeriod = dbDest.QueryTable(StringTable.ku(2103664340) + strPeriodId + StringTable.ku(2103599985));
                strColumns = GetCommonColumns(dbDest, dbSource, StringTable.ku(2103662856));
                if (dtPeriod.Rows.Count <= 0)
                {
                    strSql = StringTable.ku(2103662307) + strDestFile + StringTable.ku(2103662878) + strColumns + StringTable.ku(2103660845) + strColumns +
                        StringTable.ku(2103662918) + strPeriodId + StringTable.ku(2103599985);
                    dbSource.ExecuteCommand(strSql);
                    dtPeriod = dbDest.QueryTable(StringTable.ku(2103664340) + strPeriodId + StringTable.ku(2103599985));
                }

                // A following period is considered only when the item is not flagged to skip and
                // the period row exists.
                if (!bSkipPeriod && dtPeriod != null && dtPeriod.Rows.Count > 0)
                {
                    DataRow rowPeriod = dtPeriod.Rows[0];
                    // The next start is one day after the date in the first column; iDays is that
                    // date minus the second column's date plus one, so dates 179 days apart give
                    // 180.
                    DateTime dtNextStart = ValueConverter.bpl(rowPeriod[StringTable.ku(2103591218)]).AddDays(1d);
                    int iDays = (ValueConverter.bpl(rowPeriod[StringTable.ku(2103591218)]) - ValueConverter.bpl(rowPeriod[StringTable.ku(2103592701)])).Days + 1;

                    // True only when year, month and day of the next start all differ from those
                    // of GetStartDate; any single match makes it false.
                    bool bAllDiffer = dtNextStart.Year != AppSettingsStore.GetStartDate().Year &&
                        dtNextStart.Month != AppSettingsStore.GetStartDate().Month &&
                        dtNextStart.Day != AppSettingsStore.GetStartDate().Day;

                    // A new period is added when bAllDiffer holds or the length is not 365 or 366;
                    // for example a 180-day period is followed by another 180-day period starting
                    // the next day.
                    if (bAllDiffer || (iDays != 365 && iDays != 366))
                    {
                        bPeriodAdded = true;
                        // The end keeps the same length: start plus iDays minus one, so 180 days
                        // gives start plus 179.
                        DateTime dtNextEnd = dtNextStart.AddDays(iDays - 1);
                        string strNewId = IdGenerator.NewId();
                        strPeriodKey = strNewId;

                        // If a period with exactly these dates already exists, its key is reused
                        // and nothing is inserted, so the freshly generated id goes unused.
                        DataTable dtExisting = dbDest.QueryTable(StringTable.ku(2103662985) + dtNextStart.ToString(strDateFormat) + StringTable.ku(2103663103) +
                            dtNextEnd.ToString(strDateFormat) + StringTable.ku(2103663057));
                        if (dtExisting.Rows.Count > 0)
                        {
                            strPeriodKey = ValueConverter.bpf(dtExisting.Rows[0][StringTable.ku(2103592004)]);
                        }
                        else
                        {
                            strSql = StringTable.ku(2103663064) + strNewId + StringTable.ku(2103662690) + dtNextStart.ToString(strDateFormat) +
                                StringTable.ku(2103662696) + dtNextEnd.ToString(strDateFormat) + StringTable.ku(2103662710);
                            dbDest.ExecuteCommand(strSql);
                        }
                    }
                }

                // Without an added period the item falls back to the period from GetStartDate to
                // GetEndDate, inserting it if the probe finds none.
                if (!bPeriodAdded)
                {
                    strSql = StringTable.ku(2103662717) + AppSettingsStore.GetStartDate().ToString(strDateFormat) + StringTable.ku(2103662770) +
                        AppSettingsStore.GetEndDate().ToString(strDateFormat) + StringTable.ku(2103630156);
                    if (dbDest.QueryTable(strSql).Rows.Count <= 0)
                    {
                        // The int years are appended as text, so the inserted key is the start
                        // year followed by the end year, the same key strPeriodKey is given just
                        // after.
                        strSql = StringTable.ku(2103663064) + AppSettingsStore.GetStartDate().Year + AppSettingsStore.GetEndDate().Year +
                            StringTable.ku(2103662690) + AppSettingsStore.GetStartDate().ToString(strDateFormat) +
                            StringTable.ku(2103662696) + AppSettingsStore.GetEndDate().ToString(strDateFormat) + StringTable.ku(2103662710);
                        dbDest.ExecuteCommand(strSql);
                    }
                    strPeriodKey = AppSettingsStore.GetStartDate().Year.ToString() + AppSettingsStore.GetEndDate().Year.ToString();
                }

                // A link row with a new Guid, the item id and the period key is inserted, and
                // InsertLevels writes the level rows for the same item and period.
                if (strPeriodKey != string.Empty)
                {
                    strSql = StringTable.ku(2103662724) + Guid.NewGuid().ToString() + StringTable.ku(2103585409) + strItemId +
                        StringTable.ku(2103585409) + strPeriodKey + StringTable.ku(2103657230);
                    dbDest.ExecuteCommand(strSql);
                    InsertLevels(ValueConverter.boy(rowItem[StringTable.ku(2103663400)]), strItemId, strPeriodKey, strPeriodId, dbDest);
                }
            }

            // Repeated after the item loop so the default period exists even for a company with no
            // items.
            strSql = StringTable.ku(2103662717) + AppSettingsStore.GetStartDate().ToString(strDateFormat) + StringTable.ku(2103662770) +
                AppSettingsStore.GetEndDate().ToString(strDateFormat) + StringTable.ku(2103630156);
            if (dbDest.QueryTable(strSql).Rows.Count <= 0)
            {
                strSql = StringTable.ku(2103663064) + AppSettingsStore.GetStartDate().Year + AppSettingsStore.GetEndDate().Year +
                    StringTable.ku(2103662690) + AppSettingsStore.GetStartDate().ToString(strDateFormat) +
                    StringTable.ku(2103662696) + AppSettingsStore.GetEndDate().ToString(strDateFormat) + StringTable.ku(2103662710);
                dbDest.ExecuteCommand(strSql);
            }
            // bCopied becomes true after the first company is fully processed and stays true.
            bCopied = true;
        }
        return bCopied;
    }

    /// <summary>
    /// Returns the names of columns present in both files' copy of strTable, in the source's order,
    /// each wrapped in two fixed fragments, leaving out one name compared in lower case. If either
    /// query returns null, the result is an empty string.
    /// </summary>
    private string GetCommonColumns(IDatabase dbDest, IDatabase dbSource, string strTable)
    {
        string strColumns = string.Empty;
        DataTable dtDest = dbDest.QueryTable(StringTable.ku(2103663422) + strTable);
        DataTable dtSource = dbSource.QueryTable(StringTable.ku(2103663422) + strTable);
        if (dtDest != null && dtSource != null)
        {
            for (int i = 0; i < dtSource.Columns.Count; i++)
            {
                if (dtDest.Columns.Contains(dtSource.Columns[i].ColumnName) &&
                    dtSource.Columns[i].ColumnName.ToLower() != StringTable.ku(2103663387))
                {
                    strColumns = strColumns + StringTable.ku(2103600045) + dtSource.Columns[i].ColumnName + StringTable.ku(2103663462);
                }
            }
        }
        return strColumns.Trim(new char[] { ' ', ',' });
    }

    /// <summary>
    /// Picks one of two nested maps by bUseLevelMap and, for each entry, runs a statement scoped by
    /// a where clause built from the item id and the entry's values, then up to two more statements
    /// reusing that clause. Each inner dictionary must hold every key read here, or its indexer
    /// throws KeyNotFoundException.
    /// </summary>
    private void InsertLevels(bool bUseLevelMap, string strItemId, string strPeriodKey, string strPeriodId, IDatabase dbDest)
    {
        Dictionary<int, Dictionary<string, string>> dictLevels = bUseLevelMap ? StringTables.CreateLevelMap() : LookupTables.BuildNestedMap();
        foreach (int iKey in dictLevels.Keys)
        {
            Dictionary<string, string> dictTemp = dictLevels[iKey];

            string strSql = StringTable.ku(2103663469) + strPeriodKey + StringTable.ku(2103663455) + strPeriodId + StringTable.ku(2103663541);
            string strWhere = StringTable.ku(2103663488) + strItemId + StringTable.ku(2103663513) + dictTemp[StringTable.ku(2103637233)] + StringTable.ku(2103599985);
            // The extra condition is appended only when box does not accept the entry's value, and
            // the follow-up statements below inherit it through strWhere.
            if (!ValueConverter.box(dictTemp[StringTable.ku(2103637185)]))
                strWhere = strWhere + StringTable.ku(2103663601) + dictTemp[StringTable.ku(2103637185)] + StringTable.ku(2103599786);
            strSql += strWhere;
            dbDest.ExecuteCommand(strSql);

            if (!ValueConverter.box(dictTemp[StringTable.ku(2103663563)]))
            {
                strSql = StringTable.ku(2103663574) + strWhere + StringTable.ku(2103663164) + dictTemp[StringTable.ku(2103663563)] + StringTable.ku(2103636314);
                dbDest.ExecuteCommand(strSql);
            }
            if (!ValueConverter.box(dictTemp[StringTable.ku(2103592057)]))
            {
                strSql = StringTable.ku(2103663574) + strWhere + StringTable.ku(2103663130) + dictTemp[StringTable.ku(2103592057)] + StringTable.ku(2103636314);
                dbDest.ExecuteCommand(strSql);
            }
        }
    }

    /// <summary>
    /// Runs a probe query built from GetHelpUrl and, if it returns null, a statement built from the
    /// same value; then a fixed list that shares several ids with AlterDataBaseResultReport, with
    /// other ids between them.
    /// </summary>
    private void BackUp()
    {
        string strSql = StringTable.ku(2103660123) + AppSettingsStore.GetHelpUrl();
        DataTable DTTemp = dbAdmin.QueryTable(strSql);
        if (DTTemp == null)
        {
            strSql = StringTable.ku(2103660214) + AppSettingsStore.GetHelpUrl() + StringTable.ku(2103660177);
            dbAdmin.ExecuteCommand(strSql);
        }

        ExecuteStatements(2103656877, 2103658903, 2103656934, 2103658957, 2103656483, 2103658498, 2103657237);
    }

    /// <summary>
    /// Runs each statement on dbAdmin in the given order; an exception from one stops the rest of
    /// the list, and an empty list does nothing.
    /// </summary>
    private void ExecuteStatements(params int[] arrStatementIds)
    {
        foreach (int iId in arrStatementIds)
        {
            string strSql = StringTable.ku(iId);
            dbAdmin.ExecuteCommand(strSql);
        }
    }
}
