/*
 * Overrides ReportBuilder hooks that decide which codes and rows to include or suppress, how type
 * names and lengths map, what text a row yields for a period, and which fixed values are written
 * into rows. Filter rows are read once per instance in the constructor. The settings table is
 * reloaded on each GenerateReport call and keyed before IsSuppressed looks rows up in it.
 * IsSuppressed runs an ordered chain of checks that calls ShouldIncludeItem and HasEmittedKey.
 * ShouldIncludeItem first consults the filter rows, then scope-specific lookup lists.
 */
using System;
using System.Data;

public sealed class RecordRules : ReportBuilder
{
    /// <summary>
    /// Settings rows reloaded by each GenerateReport call when settings are requested, and keyed on
    /// one column for Rows.Find; the field stays null otherwise, so it is read only while
    /// useSettings is true.
    /// </summary>
    private DataTable settingsTable;
    /// <summary>
    /// Rows of xbrlSettings whose Type is Filter, loaded by either constructor and queried by
    /// ShouldIncludeItem for each code.
    /// </summary>
    private DataTable filterTable;
    private bool useSettings;

    public RecordRules() : base()
    {
        filterTable = null;
        // Both constructors load the same filter rows once; every ShouldIncludeItem call of this
        // instance reuses them, so later changes to the settings table are not picked up.
        IDatabase db = ProviderFactory.CreateProvider(true);
        string sql = "SELECT * FROM xbrlSettings WHERE Type = 'Filter'";
        filterTable = db.QueryTable(sql);
    }

    public RecordRules(string KvkNummer) : base(KvkNummer)
    {
        filterTable = null;
        IDatabase db = ProviderFactory.CreateProvider(true);
        string sql = "SELECT * FROM xbrlSettings WHERE Type = 'Filter'";
        filterTable = db.QueryTable(sql);
    }

    public override DataTable __nccabdada7ed6edb08d570777()
    {
        // Returns the filter table instance loaded by the constructor itself, so callers share it
        // with ShouldIncludeItem.
        return filterTable;
    }

    public override bool IsExcludedCode(string code, string firstType, string secondType, string group, bool ToetsingsModus)
    {
        // A code can be excluded only outside ToetsingsModus and only for a group listed in
        // TableNamesA. Such a code is kept just when both its first and second type appear in
        // ColumnNamesB, so one matching type is not enough.
        if (!ToetsingsModus && Array.IndexOf<string>(LookupTables.TableNamesA, group) >= 0)
        {
            if (Array.IndexOf<string>(LookupTables.ColumnNamesB, firstType) >= 0 && Array.IndexOf<string>(LookupTables.ColumnNamesB, secondType) >= 0)
                return false;
            return true;
        }
        return false;
    }

    public override bool ShouldIncludeItem(string code, string type, bool isCurrentPeriod)
    {
        // The code is rewritten by two character replacements and escaped before it goes into the
        // DataTable.Select filter expression. IsSuppressed applies the same two replacements
        // before its settings lookup, so both lookups use one key form. A matching filter row with
        // the marked value removes the item in consolidated scope or outside the current period;
        // otherwise the checks go on.
        foreach (DataRow filter in filterTable.Select(StringTable.ku(2103621574) + SqlEscaper.Escape(code.Replace(StringTable.ku(2103596943), StringTable.ku(2103598636)).Replace(StringTable.ku(2103596990), StringTable.ku(2103598627))) + StringTable.ku(2103599985)))
        {
            if (ValueConverter.bpf(filter[StringTable.ku(2103597056)]).ToLower() == StringTable.ku(2103669924).ToLower())
            {
                if (Scope == ReportFactory.BuildMode.Consolidated)
                    return false;
                if (!isCurrentPeriod)
                    return false;
            }
        }

        // Within each scope the lookups run in a fixed order and the first hit decides. After the
        // prefix check, a code listed in both ColumnNamesF and ColumnNamesD is included even
        // outside the current period.
        if (Scope == ReportFactory.BuildMode.Consolidated)
        {
            // Types starting with this prefix are excluded in consolidated scope unless the code
            // is in ColumnNamesE.
            if (type.ToLower().StartsWith(StringTable.ku(2103670791).ToLower()) && Array.IndexOf<string>(LookupTables.ColumnNamesE, code) < 0)
                return false;
            if (Array.IndexOf<string>(LookupTables.ColumnNamesF, code) >= 0)
                return true;
            if (Array.IndexOf<string>(LookupTables.ColumnNamesD, code) >= 0)
                return isCurrentPeriod;
            if (Array.IndexOf<string>(LookupTables.ColumnNamesA, type) >= 0)
                return false;
            // Types in TableNamesB are kept only for the current period and then fall through to
            // the final true.
            if (Array.IndexOf<string>(LookupTables.TableNamesB, type) >= 0)
            {
                if (!isCurrentPeriod)
                    return false;
            }
            else if (type.Length > 0 && char.IsDigit(type[type.Length - 1]))
            {
                // Trailing digits are stripped and the whole check repeats with the base type, so
                // type Rate12 is judged as Rate. The stripped type no longer ends in a digit, so
                // recursion goes at most one level deep. The recursive call also repeats the
                // filter-row check for the code.
                string baseType = type;
                while (baseType.Length > 0 && char.IsDigit(baseType[baseType.Length - 1]))
                    baseType = baseType.Substring(0, baseType.Length - 1);
                return ShouldIncludeItem(code, baseType, isCurrentPeriod);
            }
        }
        else if (Scope == ReportFactory.BuildMode.Standalone)
        {
            // Standalone scope mirrors the consolidated branch with its own lists but has no
            // type-prefix check. ColumnNamesB codes are always kept, ColumnNamesC codes only for
            // the current period, and types in SingleTableName are dropped.
            if (Array.IndexOf<string>(LookupTables.ColumnNamesB, code) >= 0)
                return true;
            if (Array.IndexOf<string>(LookupTables.ColumnNamesC, code) >= 0)
                return isCurrentPeriod;
            if (Array.IndexOf<string>(LookupTables.SingleTableName, type) >= 0)
                return false;
            if (Array.IndexOf<string>(LookupTables.TableNamesA, type) >= 0)
            {
                if (!isCurrentPeriod)
                    return false;
            }
            else if (type.Length > 0 && char.IsDigit(type[type.Length - 1]))
            {
                string baseType = type;
                while (baseType.Length > 0 && char.IsDigit(baseType[baseType.Length - 1]))
                    baseType = baseType.Substring(0, baseType.Length - 1);
                return ShouldIncludeItem(code, baseType, isCurrentPeriod);
            }
        }
        // Any scope other than the two handled, and any type not matched above, is included.
        return true;
    }

    public override string MapTypeName(string typeName, string defaultName)
    {
        // The incoming name is lowercased and compared with the StringTable values as they are, so
        // a mixed-case table value would never match. Unmatched names fall back to defaultName.
        typeName = typeName.ToLower();
        if (typeName == StringTable.ku(2103614730))
            return StringTable.ku(2103618529);
        if (typeName == StringTable.ku(2103614857))
            return StringTable.ku(2103669901);
        if (typeName == StringTable.ku(2103614749) || typeName == StringTable.ku(2103614839) || typeName == StringTable.ku(2103614814))
            return StringTable.ku(2103618540);
        return defaultName;
    }

    public override int AdjustLength(string typeName, int length)
    {
        // The names that MapTypeName maps in its second and third branches get length 100. The
        // name matched by MapTypeName's first branch keeps the given length.
        typeName = typeName.ToLower();
        if (typeName == StringTable.ku(2103614857))
            return 100;
        if (typeName == StringTable.ku(2103614749) || typeName == StringTable.ku(2103614839) || typeName == StringTable.ku(2103614814))
            return 100;
        return length;
    }

    public override bool GenerateReport(bool IsInputOrOutput, DataTable dtContext, DataTable dtUnit, DataTable dtElementen, DataTable dtGeneral, DataTable dtRows, string DirectoryName, string FileName, ReportFactory.ReportType reportType, bool withSettings, string Options, out string message)
    {
        // Per-call state is set before delegating, because IsSuppressed and the other overrides
        // read Kind and useSettings. A call without settings clears any table left from an earlier
        // call.
        settingsTable = null;
        Kind = reportType;
        useSettings = withSettings;
        if (withSettings)
        {
            IDatabase db = ProviderFactory.CreateProvider(true);
            string sql = StringTable.ku(2103675284);
            settingsTable = db.QueryTable(sql);
            // DataRowCollection.Find needs a primary key, so the table is keyed on this column
            // here; duplicate values in the column make setting the key throw.
            settingsTable.PrimaryKey = new DataColumn[] { settingsTable.Columns[StringTable.ku(2103670529)] };
        }
        return base.GenerateReport(IsInputOrOutput, dtContext, dtUnit, dtElementen, dtGeneral, dtRows, DirectoryName, FileName, reportType, withSettings, Options, out message);
    }

    /// <summary>
    /// Returns true when the row must be left out for the given period. The checks run in a fixed
    /// order and the first one that decides wins, so moving a check changes which rows are emitted.
    /// </summary>
    protected override bool IsSuppressed(DataRow row, string period, bool ToetsingsModus)
    {
        // Rows for which either of these two column tests holds are suppressed for every period,
        // before any other check.
        if (ValueConverter.boy(row[StringTable.ku(2103599793)]) || ValueConverter.bpf(row[StringTable.ku(2103593603)]).ToLower() == StringTable.ku(2103617620))
            return true;

        DataRow setting = null;
        // The setting is looked up with the code rewritten by the same two replacements as in
        // ShouldIncludeItem. Without settings it stays null, and the settings block below is
        // skipped.
        if (useSettings)
            setting = settingsTable.Rows.Find(ValueConverter.bpf(row[StringTable.ku(2103601203)]).Replace(StringTable.ku(2103596943), StringTable.ku(2103598636)).Replace(StringTable.ku(2103596990), StringTable.ku(2103598627)));

        // Detailed or paired reports drop the fixed period entirely.
        if (IsDetailed || IsPaired)
        {
            if (period == StringTable.ku(2103621399))
                return true;
        }

        // The current-period flag passed on is true only when period equals Period.
        if (!ShouldIncludeItem(ValueConverter.bpf(row[StringTable.ku(2103601203)]), ValueConverter.bpf(row[StringTable.ku(2103631499)]), period == Period))
            return true;

        if (period == StringTable.ku(2103621399))
        {
            string code = ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower();
            if (code == StringTable.ku(2103670551).ToLower() || code == StringTable.ku(2103670642).ToLower() || code == StringTable.ku(2103670609).ToLower() || code == StringTable.ku(2103670703).ToLower())
                return true;
        }

        // For these two codes in a Balance report, a period value of zero or less is suppressed,
        // so -5 and 0 are dropped while 0.01 passes.
        if (ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower() == StringTable.ku(2103620257).ToLower() || ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower() == StringTable.ku(2103620235).ToLower())
        {
            if (Kind == ReportFactory.ReportType.Balance && ValueConverter.bpa(row[StringTable.ku(2103599756) + period]) <= 0d)
                return true;
        }

        // The settings block runs only when the period flag is not set, settings are on, the row
        // has no emitted key yet and a setting was found. Every path inside the block returns, so
        // the general checks below are skipped.
        if (!ValueConverter.boy(row[StringTable.ku(2103599775) + period]) && useSettings && ValueConverter.box(row[StringTable.ku(2103622035)]) && ValueConverter.bpf(row[StringTable.ku(2103601172)]).ToLower() != StringTable.ku(2103621855).ToLower() && !HasEmittedKey(row, period) && setting != null)
        {
            // The setting's value restricts the row to standalone scope, to consolidated scope or
            // to the current period. After that, the special code is kept for the current period,
            // non-numeric types are dropped and the fixed period is suppressed.
            if (ValueConverter.bpf(setting[StringTable.ku(2103674944)]).ToLower() == StringTable.ku(2103597142).ToLower() && Scope != ReportFactory.BuildMode.Standalone)
                return true;
            if (ValueConverter.bpf(setting[StringTable.ku(2103674944)]).ToLower() == StringTable.ku(2103597228).ToLower() && Scope != ReportFactory.BuildMode.Consolidated)
                return true;
            if (ValueConverter.bpf(setting[StringTable.ku(2103674944)]).ToLower() == StringTable.ku(2103597297).ToLower() && period != Period)
                return true;
            if (ValueConverter.bpf(row[StringTable.ku(2103601203)]) == StringTable.ku(2103670664) && period == Period)
                return false;
            if (!ReportBuilder.IsNumericTypeName(ValueConverter.bpf(row[StringTable.ku(2103592428)])))
                return true;
            if (period == StringTable.ku(2103621399))
                return true;
            // IsBasisPLCode and IsBasisOneCode return true for any code, so a row reaching here is
            // kept for PL and Balance reports and suppressed for other kinds.
            if (Kind == ReportFactory.ReportType.PL && IsBasisPLCode(ValueConverter.bpf(row[StringTable.ku(2103631499)])))
                return false;
            if (Kind == ReportFactory.ReportType.Balance && IsBasisOneCode(ValueConverter.bpf(row[StringTable.ku(2103631499)])))
                return false;
            return true;
        }

        if (ValueConverter.bpf(row[StringTable.ku(2103601203)]) == StringTable.ku(2103670664) && period == Period)
            return false;

        if (ValueConverter.boy(row[StringTable.ku(2103599775) + period]) && ValueConverter.box(row[StringTable.ku(2103599756) + period]) && ValueConverter.box(row[StringTable.ku(2103592414) + period]))
            return true;

        // A row whose key HasEmittedKey already finds is suppressed here, as is a row without the
        // period flag.
        if (!ValueConverter.boy(row[StringTable.ku(2103599775) + period]) || HasEmittedKey(row, period))
            return true;

        // The period flag is already known to be set at this point, so only the column comparison
        // decides.
        if (ValueConverter.boy(row[StringTable.ku(2103599775) + period]) && ValueConverter.bpf(row[StringTable.ku(2103601172)]).ToLower() == StringTable.ku(2103621855).ToLower())
            return true;

        if (Kind == ReportFactory.ReportType.PL)
        {
            // The code is lowercased before the exclusion-list lookup, so ExcludedNamesA and
            // ExcludedNamesB match only their lowercase entries.
            if (!IsBasisPLCode(ValueConverter.bpf(row[StringTable.ku(2103631499)])) || Array.IndexOf<string>(LookupTables.ExcludedNamesB, ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower()) > -1)
                return true;
        }

        if (Kind == ReportFactory.ReportType.Balance)
        {
            if (!IsBasisOneCode(ValueConverter.bpf(row[StringTable.ku(2103631499)])) || Array.IndexOf<string>(LookupTables.ExcludedNamesA, ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower()) > -1)
                return true;
        }

        return false;
    }

    protected override bool HasEmittedKey(DataRow row, string period)
    {
        // Rows whose column carries this marker are looked up under the fixed period instead of
        // the requested one.
        if (row.Table.Columns.Contains(StringTable.ku(2103601172)) && ValueConverter.bpf(row[StringTable.ku(2103601172)]).ToLower() == StringTable.ku(2103621855).ToLower())
            period = StringTable.ku(2103621399);

        // The key is group, separator, code, separator, period. Without a group column the key
        // starts with the separator, so code C and period P are looked up as
        // separator+C+separator+P.
        if (row.Table.Columns.Contains(StringTable.ku(2103600086)))
        {
            string key = ValueConverter.bpf(row[StringTable.ku(2103600086)]) + StringTable.ku(2103631726) + ValueConverter.bpf(row[StringTable.ku(2103601203)]) + StringTable.ku(2103631726) + period;
            return FieldKeys.ContainsKey(key);
        }
        return FieldKeys.ContainsKey(StringTable.ku(2103631726) + ValueConverter.bpf(row[StringTable.ku(2103601203)]) + StringTable.ku(2103631726) + period);
    }

    public bool IsBasisOneCode(string code)
    {
        return true;
    }

    public bool IsBasisPLCode(string code)
    {
        return true;
    }

    public bool IsOtherBasisCode(string code)
    {
        return true;
    }

    protected override string GetGroupKey(DataRow row, string period)
    {
        // Every occurrence of the token in the group value is replaced by the period wrapped in a
        // prefix and suffix. A value without the token is returned unchanged.
        return ValueConverter.bpf(row[StringTable.ku(2103600086)]).Replace(StringTable.ku(2103599810), StringTable.ku(2103596954) + period + StringTable.ku(2103671236));
    }

    protected override string GetAccessorName(DataRow row, DataRow elementRow, string period)
    {
        // The special code is checked before the element kind, so in Balance and PL reports it
        // yields the fixed name whatever its element type.
        if (ValueConverter.bpf(row[StringTable.ku(2103601203)]) == StringTable.ku(2103670664))
        {
            if (Kind == ReportFactory.ReportType.Balance || Kind == ReportFactory.ReportType.PL)
                return StringTable.ku(2103674969);
        }
        if (ReportBuilder.IsFixedKind(ValueConverter.bpf(elementRow[StringTable.ku(2103592428)])))
            return ValueConverter.bpf(row[StringTable.ku(2103599756) + period]).ToLower();
        // Token and marker kinds are divided by 100 and rounded to four decimals with banker's
        // rounding: 1234.5 gives 12.345, and 1.225 gives 0.0122. ToString uses the current
        // culture's decimal separator.
        if (ReportBuilder.IsTokenKind(ValueConverter.bpf(elementRow[StringTable.ku(2103592428)])) || ReportBuilder.IsMarkerKind(ValueConverter.bpf(elementRow[StringTable.ku(2103592428)])))
            return decimal.Round(ValueConverter.boz(row[StringTable.ku(2103599756) + period]) / 100m, 4).ToString();
        if (ReportBuilder.IsFlagKind(ValueConverter.bpf(elementRow[StringTable.ku(2103592428)])))
            return ValueConverter.bpf(row[StringTable.ku(2103592414) + period]);
        // Every other kind returns the raw text of the period value column.
        return ValueConverter.bpf(row[StringTable.ku(2103599756) + period]);
    }

    protected override string ApplyDecoration(DataRow row, DataRow elementRow, string period, string value)
    {
        // While AppSettingsStore.IsActive is set, the value for this one code is replaced by a
        // fixed string; all other values pass through.
        if (AppSettingsStore.IsActive && ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower() == StringTable.ku(2103667970).ToLower())
            return StringTable.ku(2103667992);
        return value;
    }

    public override void OnRowProcessed(DataRow row, DataRow companyRow, DataRow settingsRow, string period, DateTime startDate, DateTime endDate, ReportFactory.BuildMode mode)
    {
        string code = ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower();
        string kind = ValueConverter.bpf(row[StringTable.ku(2103602752)]).ToLower();
        // Only rows of the two listed kinds are filled. Code and kind are lowercased, and the
        // comparisons use the lowercased StringTable values.
        if (kind != StringTable.ku(2103670791).ToLower() && kind != StringTable.ku(2103675062).ToLower())
            return;

        // Each branch writes at most one value into this period column and then returns, so the
        // first matching code wins.
        string valueColumn = StringTable.ku(2103599756) + period;

        // Most company and settings fields are written only for the current period, and only when
        // ValueConverter.bow returns false for the source column; otherwise the row keeps its
        // existing value.
        if ((code == StringTable.ku(2103667970).ToLower() || code == StringTable.ku(2103675076).ToLower()) && period == Period)
        {
            if (!ValueConverter.bow(companyRow[StringTable.ku(2103670945)]))
                row[valueColumn] = ValueConverter.bpf(companyRow[StringTable.ku(2103670945)]);
            return;
        }
        if ((code == StringTable.ku(2103620221).ToLower() || code == StringTable.ku(2103675680).ToLower()) && period == Period)
        {
            if (!ValueConverter.bow(companyRow[StringTable.ku(2103631704)]))
                row[valueColumn] = ValueConverter.bpf(companyRow[StringTable.ku(2103631704)]);
            return;
        }
        if (code == StringTable.ku(2103670960).ToLower() && period == Period)
        {
            if (!ValueConverter.bow(companyRow[StringTable.ku(2103670941)]))
                row[valueColumn] = ValueConverter.bpf(companyRow[StringTable.ku(2103670941)]);
            return;
        }
        if ((code == StringTable.ku(2103608819).ToLower() || code == StringTable.ku(2103675752).ToLower()) && period == Period)
        {
            if (!ValueConverter.bow(companyRow[StringTable.ku(2103671019)]))
                row[valueColumn] = ValueConverter.bpf(companyRow[StringTable.ku(2103671019)]);
            return;
        }
        if (code == StringTable.ku(2103671029).ToLower() && period == Period)
        {
            if (!ValueConverter.bow(companyRow[StringTable.ku(2103670994)]))
                row[valueColumn] = ValueConverter.bpf(companyRow[StringTable.ku(2103670994)]);
            return;
        }
        if (code == StringTable.ku(2103671589).ToLower())
        {
            // The date range is written for every period, not only the current one, as start and
            // end in the same format joined by the separator.
            row[valueColumn] = startDate.ToString(StringTable.ku(2103586083)) + StringTable.ku(2103579387) + endDate.ToString(StringTable.ku(2103586083));
            return;
        }
        if (code == StringTable.ku(2103671574).ToLower() || code == StringTable.ku(2103675836).ToLower())
        {
            // The start date is written only when ValueConverter.bow returns false for this
            // settings column; the column itself is not copied.
            if (!ValueConverter.bow(settingsRow[StringTable.ku(2103631118)]))
                row[valueColumn] = startDate.ToString(StringTable.ku(2103619600));
            return;
        }
        if (code == StringTable.ku(2103671677).ToLower() || code == StringTable.ku(2103675881).ToLower())
        {
            row[valueColumn] = endDate.ToString(StringTable.ku(2103619600));
            return;
        }
        if (code == StringTable.ku(2103671718).ToLower() && period == Period)
        {
            // The build mode's enum name is written, such as Consolidated or Standalone.
            row[valueColumn] = mode.ToString();
            return;
        }
        if ((code == StringTable.ku(2103671701).ToLower() || code == StringTable.ku(2103675856).ToLower()) && period == Period)
        {
            row[valueColumn] = StringTable.ku(2103586291);
            return;
        }
        if ((code == StringTable.ku(2103671751).ToLower() || code == StringTable.ku(2103675448).ToLower()) && period == Period)
        {
            if (!ValueConverter.bow(settingsRow[StringTable.ku(2103630021)]))
                row[valueColumn] = ValueConverter.bpf(settingsRow[StringTable.ku(2103630021)]);
            return;
        }
        if (code == StringTable.ku(2103671354).ToLower() && period == Period)
        {
            if (!ValueConverter.bow(settingsRow[StringTable.ku(2103671323)]))
                row[valueColumn] = ValueConverter.bpf(settingsRow[StringTable.ku(2103671323)]);
        }
        else if (code == StringTable.ku(2103671396).ToLower() && period == Period)
        {
            if (!ValueConverter.bow(settingsRow[StringTable.ku(2103671370)]))
                row[valueColumn] = ValueConverter.bpf(settingsRow[StringTable.ku(2103671370)]);
        }
        else if (code == StringTable.ku(2103671387).ToLower() && period == Period && !ValueConverter.bow(settingsRow[StringTable.ku(2103671487)]))
        {
            // A setting value equal to the given string after lowercasing is written as an empty
            // string; any other value is copied as it is.
            row[valueColumn] = ValueConverter.bpf(settingsRow[StringTable.ku(2103671487)]).ToLower() == StringTable.ku(2103675502) ? string.Empty : ValueConverter.bpf(settingsRow[StringTable.ku(2103671487)]);
        }
    }
}
