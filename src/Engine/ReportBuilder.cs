/*
 * Loads a taxonomy's tables from the master database and its namespace prefixes from the root of
 * the entry schema, then writes an XBRL instance from a filing's fact rows. GenerateReport reloads
 * the taxonomy when the schema path changes and reads the first company row. It passes each item
 * row, per period key, and each dimensional row through the overridable hooks into the nested
 * InstanceWriter. That writer creates each context and unit once, collects the facts and records
 * every namespace prefix it resolves or fails to resolve. Nothing is written to disk unless every
 * prefix was found; the file is produced only in Save, after all facts are built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

// The taxonomy of a report (the tables of the master database) and the writer of its XBRL instance
// from the filing's fact rows. Subclasses adapt the hooks of GenerateReport to their taxonomy.
public class ReportBuilder
{
    private const string InstanceNamespace = "http://www.xbrl.org/2003/instance";
    private const string LinkNamespace = "http://www.xbrl.org/2003/linkbase";
    private const string XLinkNamespace = "http://www.w3.org/1999/xlink";
    private const string Iso4217Namespace = "http://www.xbrl.org/2003/iso4217";
    private const string DimensionNamespace = "http://xbrl.org/2006/xbrldi";
    private const string IdentifierScheme = "http://www.mca.gov.in/CIN";

    /// <summary>
    /// Local names only, lowercase: a fact whose type is listed here gets a unitRef (when a unit is
    /// known) and a decimals attribute in AddFact.
    /// </summary>
    private static readonly string[] NumericTypes = { "monetaryitemtype", "decimalitemtype", "integeritemtype", "nonnegativeintegeritemtype",
        "positiveintegeritemtype", "sharesitemtype", "pureitemtype", "percentitemtype", "pershareitemtype", "floatitemtype", "doubleitemtype" };
    /// <summary>
    /// Read only by IsKnownKind.
    /// </summary>
    private static readonly string[] TextTypes = { "stringitemtype", "normalizedstringitemtype", "tokenitemtype", "anyuriitemtype", "datetimeitemtype", "gyearitemtype" };

    /// <summary>
    /// The current period key: MarkCurrentAndPrevious prefers it when the periods table holds it,
    /// and IsSuppressed tells ShouldIncludeItem whether the period being written is this one.
    /// </summary>
    public string Period = string.Empty;
    public ReportFactory.ReportType Kind = ReportFactory.ReportType.General;
    public ReportFactory.BuildMode Scope = ReportFactory.BuildMode.Standalone;
    /// <summary>
    /// Reset at the start of every GenerateReport and filled with the key of each item row and
    /// period handled, so a second row or period with the same key is suppressed by HasEmittedKey.
    /// </summary>
    public Dictionary<string, string> FieldKeys = new Dictionary<string, string>();
    public bool IsDetailed;
    public bool IsPaired;
    /// <summary>
    /// Set only at the end of Initialize, so a query that throws partway leaves it false and the
    /// next getter retries the whole load.
    /// </summary>
    public bool IsLoaded;
    /// <summary>
    /// Written as an XML comment before the root element when not empty.
    /// </summary>
    public string Remarks = string.Empty;

    /// <summary>
    /// The schema path last loaded; GenerateReport compares it with its schemaPath, and Save writes
    /// it as the schemaRef href.
    /// </summary>
    private string schemaLocation = string.Empty;
    /// <summary>
    /// Prefix to URI, from the xmlns attributes on the schema's root element; NamespaceOf resolves
    /// every fact, axis and member prefix against it.
    /// </summary>
    private Dictionary<string, string> namespaces = new Dictionary<string, string>();
    /// <summary>
    /// Only read and written through GetEnabled and SetEnabled.
    /// </summary>
    private bool enabled;
    /// <summary>
    /// DataTable.Copy gives definitions, schedules, definitionIndex and relations their own rows,
    /// so keying or removing rows in one does not touch the table it was copied from.
    /// </summary>
    private DataTable elements;
    private DataTable definitions;
    private DataTable schedules;
    private DataTable mappings;
    private DataTable definitionIndex;
    private DataTable relations;
    private DataTable enumerations;
    private DataTable ordering;
    private DataTable formulas;

    public ReportBuilder()
    {
    }

    public ReportBuilder(string period)
    {
        Period = period;
    }

    /// <summary>
    /// Another name for Scope; both read and write the same field.
    /// </summary>
    public ReportFactory.BuildMode Mode
    {
        get { return Scope; }
        set { Scope = value; }
    }

    // The key of the current period; the editor sets it under this name.
    public string Culture
    {
        get { return Period; }
        set { Period = value; }
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    // The taxonomy: the entry schema (file or URL) gives the namespaces, the master database the tables.
    public void LoadSchema(string path)
    {
        // Set before the tables load so the schemaRef and the reload check in GenerateReport use
        // the same path; every table is replaced, not merged.
        schemaLocation = path;
        namespaces = ReadNamespaces(path);
        Initialize();
    }

    public void Initialize()
    {
        // Query throws when a statement fails, so Initialize either loads everything or stops with
        // IsLoaded unchanged.
        IDatabase master = ProviderFactory.CreateProvider(true);
        elements = Keyed(Query(master, "SELECT * FROM Element"), "ElementId");
        // The same element rows keyed on Sequence instead; rows with no Sequence are dropped, and
        // duplicate Sequence values make setting the key throw.
        definitions = Keyed(elements.Copy(), "Sequence");
        schedules = elements.Copy();
        mappings = Query(master, "SELECT * FROM DimensionMember");
        // Keyed on MemberId so ContextOf can look a member path up with Rows.Find.
        definitionIndex = Keyed(mappings.Copy(), "MemberId");
        relations = mappings.Copy();
        // The details of a table read a type under Value, Type and Document (its choices separated by commas).
        enumerations = Keyed(Query(master, "SELECT *, TypeName AS Value, Kind AS Type, REPLACE(Choices, '|', ',') AS Document FROM Enumeration"), "TypeName");
        // The LEFT JOIN keeps orderings whose OrderId matches no element Sequence; their Code and
        // Schedule are null.
        formulas = Query(master, "SELECT Ordering.*, Element.ElementId AS Code, Element.Schedule AS Schedule FROM Ordering LEFT JOIN Element ON Element.Sequence = Ordering.OrderId");
        // Set before BuildOrderingRows so that getters called during the rest of the load do not
        // start Initialize again.
        IsLoaded = true;
        BuildOrderingRows(false);
    }

    // The calculation ordering, keyed by the sequence of its element; a template uses the same rows as a filing.
    public void BuildOrderingRows(bool isTemplate)
    {
        // Opens the master provider again and keys the rows on OrderId, dropping rows whose
        // OrderId is null.
        ordering = Keyed(Query(ProviderFactory.CreateProvider(true), "SELECT * FROM Ordering"), "OrderId");
    }

    /// <summary>
    /// Each getter loads the taxonomy on first use and returns the live table, so changes a caller
    /// makes to it are seen by every later caller.
    /// </summary>
    public DataTable GetElements()
    {
        EnsureLoaded();
        return elements;
    }

    public DataTable GetDefinitions()
    {
        EnsureLoaded();
        return definitions;
    }

    public DataTable GetElementSchedules()
    {
        EnsureLoaded();
        return schedules;
    }

    public DataTable GetMappings()
    {
        EnsureLoaded();
        return mappings;
    }

    public DataTable GetDefinitionIndex()
    {
        EnsureLoaded();
        return definitionIndex;
    }

    public DataTable GetRelations()
    {
        EnsureLoaded();
        return relations;
    }

    public DataTable GetEnumerations()
    {
        EnsureLoaded();
        return enumerations;
    }

    public DataTable GetOrdering()
    {
        EnsureLoaded();
        return ordering;
    }

    public DataTable GetFormulas()
    {
        EnsureLoaded();
        return formulas;
    }

    public DataRow FindFirstRow(DataTable table, string filter)
    {
        // The filter uses DataTable.Select expression syntax, so quotes in literal values must be
        // escaped by the caller; no match gives null.
        DataRow[] rows = table.Select(filter);
        return rows.Length > 0 ? rows[0] : null;
    }

    // True when a member path (parts "axis#member" split on '>') satisfies one of the patterns
    // ('|' or ';' between patterns, '>' between the parts a pattern needs, '*' for any part).
    public bool MatchesAnyPattern(string[] pathParts, string patterns)
    {
        // Example: path parts "Axis#A" and "Other#B" with patterns "A>B|C": the pattern "A>B"
        // needs "A" and "B", which match the member halves of the two parts, so the result is
        // true. Parts are searched over the whole path, so their order in a pattern does not
        // matter; an empty pattern string gives false, and a pattern of only "*" gives true.
        foreach (string pattern in ValueConverter.ToText(patterns).Split(new char[] { '|', ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            bool matches = true;
            foreach (string wanted in pattern.Split('>'))
            {
                string part = wanted.Trim();
                // Empty parts, as in "A>>B", and "*" need nothing.
                if (part.Length > 0 && part != "*" && Array.FindIndex(pathParts, p => IsSamePart(p.Trim(), part)) < 0)
                {
                    matches = false;
                    break;
                }
            }
            if (matches)
            {
                return true;
            }
        }
        return false;
    }

    // XBRL item types, compared without their prefix and case.
    public static bool IsNumericTypeName(string typeName) { return Array.IndexOf(NumericTypes, LocalType(typeName)) >= 0; }
    /// <summary>
    /// Each test reduces the name with LocalType first, so "xbrli:MonetaryItemType" and
    /// "monetaryitemtype" compare equal.
    /// </summary>
    public static bool IsSimpleType(string typeName) { return LocalType(typeName) == "monetaryitemtype"; }
    public static bool IsTokenKind(string typeName) { return LocalType(typeName) == "percentitemtype"; }
    public static bool IsMarkerKind(string typeName) { return LocalType(typeName) == "pureitemtype"; }
    public static bool IsFixedKind(string typeName) { return LocalType(typeName) == "booleanitemtype"; }
    public static bool IsOptionKind(string typeName) { return LocalType(typeName) == "dateitemtype"; }
    public static bool IsFlagKind(string typeName) { return LocalType(typeName) == "textblockitemtype"; }
    /// <summary>
    /// Suffix tests accept any type whose local name ends this way, whatever comes before the
    /// suffix.
    /// </summary>
    public static bool IsExactKind(string typeName) { return LocalType(typeName).EndsWith("listitemtype"); }
    public static bool IsCodeKind(string typeName) { return LocalType(typeName).EndsWith("codeitemtype"); }
    public static bool IsLabelKind(string typeName) { return LocalType(typeName).EndsWith("headingitemtype"); }
    public static bool IsContainsKind(string kind) { return LocalType(kind) == "enumeration"; }

    public static bool IsKnownKind(string typeName)
    {
        // Numeric, boolean, date, text block and the listed text types count; list, code and
        // heading types count only where they also appear in one of those lists.
        return IsNumericTypeName(typeName) || IsFixedKind(typeName) || IsOptionKind(typeName) || IsFlagKind(typeName) || Array.IndexOf(TextTypes, LocalType(typeName)) >= 0;
    }

    /// <summary>
    /// The base returns null; subclasses may return a table of their own.
    /// </summary>
    public virtual DataTable __nccabdada7ed6edb08d570777()
    {
        return null;
    }

    /// <summary>
    /// Hook for subclasses; the base excludes nothing.
    /// </summary>
    public virtual bool IsExcludedCode(string code, string firstType, string secondType, string group, bool force)
    {
        return false;
    }

    /// <summary>
    /// Hook called from IsSuppressed for every item row and period; the base keeps every item.
    /// </summary>
    public virtual bool ShouldIncludeItem(string code, string type, bool isCurrentPeriod)
    {
        return true;
    }

    /// <summary>
    /// AddFact asks this for the unit of a numeric fact whose row gives none; the default it
    /// receives is the company's ProfileType, and an empty answer leaves the fact without a
    /// unitRef.
    /// </summary>
    public virtual string MapTypeName(string typeName, string defaultName)
    {
        return defaultName;
    }

    /// <summary>
    /// AddFact asks this for decimals when the row gives no precision; the default it receives is
    /// the company's Scale, and any result of 100 or more is written as INF.
    /// </summary>
    public virtual int AdjustLength(string typeName, int defaultLength)
    {
        return defaultLength;
    }

    /// <summary>
    /// Hook for subclasses; the base does nothing.
    /// </summary>
    public virtual void OnRowProcessed(DataRow row, DataRow settingsRow, DataRow companyRow, string period, DateTime startDate, DateTime endDate, ReportFactory.BuildMode mode)
    {
    }

    protected virtual LocalCatalogResolver __nacadabf6c0a06900bebdca4f()
    {
        // Resolves the schema's references under the Taxonomy folder beside the application, for
        // the reader in ReadNamespaces.
        return new LocalCatalogResolver(Path.Combine(Application.StartupPath, "Taxonomy"));
    }

    protected virtual bool IsSuppressed(DataRow row, string period, bool force)
    {
        // True skips the row for this period when any of these holds: the first flag column is
        // set, the column built from a prefix and the period key is not set, a fact under the same
        // key was already handled, or ShouldIncludeItem rejects the code and type. The code column
        // is read directly and must exist; the others may be absent.
        return ValueConverter.boy(CellOf(row, StringTable.ku(2103599793))) || !ValueConverter.boy(CellOf(row, StringTable.ku(2103599775) + period)) || HasEmittedKey(row, period)
            || !ShouldIncludeItem(ValueConverter.bpf(row[StringTable.ku(2103601203)]), ValueConverter.bpf(CellOf(row, StringTable.ku(2103631499))), period == Period);
    }

    protected virtual bool HasEmittedKey(DataRow row, string period)
    {
        // Looks up the key FieldKeyOf builds, which GenerateReport stores after handling each row
        // and period.
        return FieldKeys.ContainsKey(FieldKeyOf(row, period));
    }

    protected virtual string GetGroupKey(DataRow row, string period)
    {
        // The default group key is the same column that FieldKeyOf uses as the first part of its
        // key.
        return ValueConverter.bpf(CellOf(row, StringTable.ku(2103600086)));
    }

    protected virtual string GetAccessorName(DataRow row, DataRow typeRow, string period)
    {
        // Text block types read their value from one column family and all other types from
        // another, the same prefix GenerateReport checks for each period key; the period key is
        // appended to form the column name.
        string prefix = IsFlagKind(ValueConverter.bpf(typeRow[StringTable.ku(2103592428)])) ? StringTable.ku(2103592414) : StringTable.ku(2103599756);
        // A missing column gives null through CellOf.
        return ValueConverter.bpf(CellOf(row, prefix + period));
    }

    protected virtual string ApplyDecoration(DataRow row, DataRow typeRow, string period, string value)
    {
        // The base returns the value unchanged; an empty result makes GenerateReport write no fact
        // for that period.
        return value;
    }

    // Writes the instance of the filing: items holds one row per element with Value_/Has_/Text_ columns per
    // period key, dimensions the dimensional values (Code, ColumnName = member path, contextRef = period key),
    // periods the PeriodId/StartDate/EndDate rows. A preview (the file the validators read) also carries
    // the annotation attributes the validators use and gives a dimensional fact the context of its period.
    public virtual bool GenerateReport(bool preview, DataTable items, DataTable dimensions, DataTable periods, DataTable elementTable, DataTable notes,
        string schemaPath, string language, ReportFactory.ReportType reportType, bool withSettings, string outputPath, out string message)
    {
        message = string.Empty;
        Kind = reportType;
        FieldKeys = new Dictionary<string, string>();
        // The same schema path reuses the loaded tables and namespaces; a different one reloads
        // both.
        if (!IsLoaded || schemaLocation != schemaPath)
        {
            LoadSchema(schemaPath);
        }
        // The provider built without an argument is the company database; only its first company
        // row supplies the identifier, currency and scale.
        DataTable companies = Query(ProviderFactory.CreateProvider(), "SELECT * FROM Company");
        if (companies.Rows.Count == 0)
        {
            message = "The company database holds no company.";
            return false;
        }
        // One writer per call, so every item and dimensional row shares its contexts, units and
        // prefix lists.
        InstanceWriter writer = new InstanceWriter(this, companies.Rows[0], periods, preview);
        foreach (DataRow row in items.Rows)
        {
            // Reading a value from a deleted row would throw, so deleted rows are passed over.
            if (row.RowState == DataRowState.Deleted)
            {
                continue;
            }
            string code = ValueConverter.bpf(row[StringTable.ku(2103601203)]);
            // Elements are keyed on ElementId, so a code the taxonomy does not hold gives null and
            // its row is dropped without a message.
            DataRow typeRow = GetElements().Rows.Find(code);
            if (typeRow == null)
            {
                continue;
            }
            // The Previous column that RunReportGeneration adds ends the day before the previous year: opening balances, instants only.
            bool instant = ValueConverter.bpf(typeRow[StringTable.ku(2103598487)]).ToLower() == StringTable.ku(2103593711).ToLower();
            foreach (string period in writer.PeriodKeys)
            {
                // A period is skipped when items has no value column for that key, when it is the
                // special key and the element is not an instant, or when IsSuppressed rejects the
                // row.
                if (!items.Columns.Contains(StringTable.ku(2103599756) + period) || (period == StringTable.ku(2103621399) && !instant) || IsSuppressed(row, period, preview))
                {
                    continue;
                }
                string value = ApplyDecoration(row, typeRow, period, GetAccessorName(row, typeRow, period));
                if (value == string.Empty)
                {
                    continue;
                }
                // AddFact returns null when the element's prefix has no namespace; the row still
                // gets its key below, so a later row with the same key is suppressed.
                XmlElement fact = writer.AddFact(code, typeRow, period, string.Empty, value, ValueConverter.bpf(CellOf(row, StringTable.ku(2103637477))), ValueConverter.bpf(CellOf(row, StringTable.ku(2103635461))));
                if (fact != null && preview)
                {
                    // Annotations are added only to a preview, and Annotate leaves out empty
                    // values.
                    writer.Annotate(fact, StringTable.ku(2103602831), ValueConverter.bpf(CellOf(row, StringTable.ku(2103602831))));
                    writer.Annotate(fact, StringTable.ku(2103593240), GetGroupKey(row, period));
                }
                // When two codes reach the same key, the later one is stored.
                FieldKeys[FieldKeyOf(row, period)] = code;
            }
        }
        // Dimensional values are optional; with null only item facts are written.
        if (dimensions != null)
        {
            foreach (DataRow row in dimensions.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                string code = ValueConverter.bpf(row[StringTable.ku(2103601203)]);
                string period = ValueConverter.bpf(row[StringTable.ku(2103593302)]);
                string path = ValueConverter.bpf(row[StringTable.ku(2103637490)]);
                string value = ValueConverter.bpf(row[StringTable.ku(2103601313)]);
                DataRow typeRow = GetElements().Rows.Find(code);
                // ContextOf looks the period up in the writer's dates, so a period key absent from
                // the periods table would fail there; such rows are skipped along with unknown
                // codes and empty values.
                if (typeRow == null || value == string.Empty || !writer.PeriodKeys.Contains(period))
                {
                    continue;
                }
                // A preview passes an empty member path to ContextOf, so dimensional facts there
                // share the plain context of their period and keep their path only as an
                // annotation.
                XmlElement fact = writer.AddFact(code, typeRow, period, path, value, ValueConverter.bpf(CellOf(row, StringTable.ku(2103637477))), ValueConverter.bpf(CellOf(row, StringTable.ku(2103635461))));
                if (fact != null && preview)
                {
                    writer.Annotate(fact, StringTable.ku(2103593230), ValueConverter.bpf(CellOf(row, StringTable.ku(2103637233))));
                    writer.Annotate(fact, StringTable.ku(2103593240), path);
                    writer.Annotate(fact, StringTable.ku(2103593317), ValueConverter.bpf(CellOf(row, StringTable.ku(2103637185))));
                }
            }
        }
        // Checked after every row, so the message names every unresolved prefix at once and no
        // file is written.
        if (writer.MissingPrefixes.Count > 0)
        {
            message = "The taxonomy schema " + schemaPath + " declares no namespace for: " + string.Join(", ", writer.MissingPrefixes.ToArray());
            return false;
        }
        // Only IO and access errors become the message; other exceptions from Save propagate to
        // the caller.
        try
        {
            writer.Save(outputPath, Remarks);
        }
        catch (IOException exception)
        {
            message = exception.Message;
            return false;
        }
        catch (UnauthorizedAccessException exception)
        {
            message = exception.Message;
            return false;
        }
        return true;
    }

    // The providers answer a failed query with null and keep the error as their last message.
    internal static DataTable Query(IDatabase database, string sql)
    {
        // The exception carries the statement and the connection string so a failed load can be
        // traced to its database.
        DataTable table = database.QueryTable(sql);
        if (table == null)
        {
            throw new InvalidOperationException(sql + ": " + database.GetConnectionString());
        }
        return table;
    }

    private void EnsureLoaded()
    {
        if (!IsLoaded)
        {
            Initialize();
        }
    }

    private Dictionary<string, string> ReadNamespaces(string path)
    {
        Dictionary<string, string> map = new Dictionary<string, string>();
        // A path containing "://" is taken as a URL and left to the reader; a local path must
        // exist, otherwise the map stays empty and every fact prefix later counts as missing.
        if (string.IsNullOrEmpty(path) || (!path.Contains("://") && !File.Exists(path)))
        {
            return map;
        }
        XmlReaderSettings settings = new XmlReaderSettings();
        // DTDs are ignored rather than processed.
        settings.DtdProcessing = DtdProcessing.Ignore;
        settings.XmlResolver = __nacadabf6c0a06900bebdca4f();
        try
        {
            using (XmlReader reader = XmlReader.Create(path, settings))
            {
                // Only the root element's attributes are read, so a prefix declared deeper in the
                // schema is not found; for example, xmlns:abc on the root maps "abc" to its URI.
                reader.MoveToContent();
                while (reader.MoveToNextAttribute())
                {
                    // A default namespace declaration has no xmlns prefix and is not stored, so
                    // names without a prefix do not resolve.
                    if (reader.Prefix == "xmlns")
                    {
                        map[reader.LocalName] = reader.Value;
                    }
                }
            }
        }
        catch (IOException)
        {
            // A schema that is not on this machine: its prefixes stay unknown and GenerateReport says so.
        }
        catch (XmlException)
        {
        }
        return map;
    }

    private static DataTable Keyed(DataTable table, string column)
    {
        // Select returns an array, so rows are removed from the table while looping over that
        // array; null values must go because a primary key column cannot hold them.
        foreach (DataRow row in table.Select(column + " IS NULL"))
        {
            table.Rows.Remove(row);
        }
        // Duplicate values in the column make this assignment throw.
        table.PrimaryKey = new DataColumn[] { table.Columns[column] };
        return table;
    }

    private static object CellOf(DataRow row, string column)
    {
        // Lets optional columns be absent from a table: their cells read as null.
        return row.Table.Columns.Contains(column) ? row[column] : null;
    }

    // The key under which the subclasses look a written fact up: Tag/Code/period.
    private static string FieldKeyOf(DataRow row, string period)
    {
        // The tag column, the code and the period key joined by the same separator; a missing tag
        // column gives whatever the converter makes of null for that first part.
        string separator = StringTable.ku(2103631726);
        return ValueConverter.bpf(CellOf(row, StringTable.ku(2103600086))) + separator + ValueConverter.bpf(row[StringTable.ku(2103601203)]) + separator + period;
    }

    private static string LocalType(string typeName)
    {
        // Example: "xbrli:MonetaryItemType" becomes "monetaryitemtype"; with no colon IndexOf
        // gives -1, so the substring starts at 0 and keeps the whole name.
        string name = ValueConverter.bpf(typeName).Trim().ToLowerInvariant();
        return name.Substring(name.IndexOf(':') + 1);
    }

    private static bool IsSamePart(string part, string wanted)
    {
        // Example: the path part "Axis#Member" matches "member" through its text after '#'; a part
        // without '#' is compared whole both times.
        return string.Equals(part, wanted, StringComparison.OrdinalIgnoreCase)
            || string.Equals(part.Substring(part.IndexOf('#') + 1), wanted, StringComparison.OrdinalIgnoreCase);
    }

    // Builds the instance document: contexts, units and facts, each context and unit written once.
    private sealed class InstanceWriter
    {
        /// <summary>
        /// In the order of the periods table; GenerateReport writes every item row once for each
        /// key.
        /// </summary>
        public readonly List<string> PeriodKeys = new List<string>();
        /// <summary>
        /// Each unresolved prefix once, in the order first met.
        /// </summary>
        public readonly List<string> MissingPrefixes = new List<string>();
        private readonly ReportBuilder builder;
        private readonly bool preview;
        private readonly string identifier;
        private readonly string currency;
        private readonly int scale;
        /// <summary>
        /// Each key maps to its start and end dates; a key repeated in the periods table keeps the
        /// last row's dates but appears twice in PeriodKeys.
        /// </summary>
        private readonly Dictionary<string, DateTime[]> dates = new Dictionary<string, DateTime[]>();
        private readonly Dictionary<string, string> markers = new Dictionary<string, string>();
        /// <summary>
        /// Each distinct member path gets a suffix _M1, _M2 and so on in the order first seen, so
        /// equal paths share context ids.
        /// </summary>
        private readonly Dictionary<string, string> memberPaths = new Dictionary<string, string>();
        private readonly Dictionary<string, XmlElement> contexts = new Dictionary<string, XmlElement>();
        private readonly Dictionary<string, XmlElement> units = new Dictionary<string, XmlElement>();
        private readonly List<XmlElement> facts = new List<XmlElement>();
        /// <summary>
        /// Only prefixes actually resolved, which Save declares on the root.
        /// </summary>
        private readonly Dictionary<string, string> usedPrefixes = new Dictionary<string, string>();
        /// <summary>
        /// Every element is created in this document and appended to the root only in Save.
        /// </summary>
        private readonly XmlDocument document = new XmlDocument();

        public InstanceWriter(ReportBuilder builder, DataRow company, DataTable periods, bool preview)
        {
            this.builder = builder;
            this.preview = preview;
            identifier = ValueConverter.bpf(company["Code"]);
            currency = ValueConverter.bpf(company["ProfileType"]);
            scale = ValueConverter.bpc(company["Scale"]);
            foreach (DataRow row in periods.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                string key = ValueConverter.bpf(row[StringTable.ku(2103592004)]);
                PeriodKeys.Add(key);
                dates[key] = new DateTime[] { ValueConverter.bpl(row[StringTable.ku(2103592701)]), ValueConverter.bpl(row[StringTable.ku(2103591218)]) };
            }
            // Runs after the loop because it needs every period's dates.
            MarkCurrentAndPrevious();
        }

        // The validators find the current and the previous period by a marker on their contexts.
        private void MarkCurrentAndPrevious()
        {
            // The builder's Period when the periods table holds it, else the first period key;
            // with no periods there are no markers.
            string current = builder.Period != string.Empty && dates.ContainsKey(builder.Period) ? builder.Period : (PeriodKeys.Count > 0 ? PeriodKeys[0] : null);
            if (current == null)
            {
                return;
            }
            markers[current] = StringTable.ku(2103593132);
            string previous = null;
            foreach (string key in PeriodKeys)
            {
                // Picks, among periods ending before the current one starts, the one ending last;
                // with periods ending one and two years before the current start, the one ending
                // one year before is chosen.
                if (dates[key][1] < dates[current][0] && (previous == null || dates[key][1] > dates[previous][1]))
                {
                    previous = key;
                }
            }
            if (previous != null)
            {
                markers[previous] = StringTable.ku(2103593150);
            }
        }

        public XmlElement AddFact(string code, DataRow typeRow, string period, string memberPath, string value, string unit, string precision)
        {
            // A name whose prefix has no namespace produces no fact; NamespaceOf has already
            // recorded the prefix, so GenerateReport reports it.
            string name = QualifiedName(code);
            string uri = NamespaceOf(name);
            if (uri == null)
            {
                return null;
            }
            string typeName = ValueConverter.bpf(typeRow[StringTable.ku(2103592428)]);
            bool instant = ValueConverter.bpf(typeRow[StringTable.ku(2103598487)]).ToLower() == StringTable.ku(2103593711).ToLower();
            // The qualified name is split at its first colon into prefix and local name.
            XmlElement fact = document.CreateElement(name.Substring(0, name.IndexOf(':')), name.Substring(name.IndexOf(':') + 1), uri);
            fact.SetAttribute("contextRef", ContextOf(period, instant, preview ? string.Empty : memberPath));
            if (IsNumericTypeName(typeName))
            {
                if (unit == string.Empty)
                {
                    unit = builder.MapTypeName(typeName, currency);
                }
                if (unit != string.Empty)
                {
                    fact.SetAttribute("unitRef", UnitOf(unit));
                }
                // Example: precision "2" gives decimals 2, "100" gives INF; an empty precision
                // takes AdjustLength's result from the company scale.
                int decimals = precision == string.Empty ? builder.AdjustLength(typeName, scale) : ValueConverter.bpc(precision);
                fact.SetAttribute("decimals", decimals >= 100 ? "INF" : decimals.ToString(CultureInfo.InvariantCulture));
            }
            // The value is written as given, without number formatting.
            fact.InnerText = value;
            facts.Add(fact);
            return fact;
        }

        public void Annotate(XmlElement fact, string attribute, string value)
        {
            if (value != string.Empty)
            {
                fact.SetAttribute(attribute, value);
            }
        }

        public void Save(string path, string remarks)
        {
            document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
            if (remarks != string.Empty)
            {
                // XML comments may not contain "--"; two passes also break runs of three or four
                // dashes, and the surrounding spaces keep the comment from ending in a dash.
                document.AppendChild(document.CreateComment(" " + remarks.Replace("--", "- -").Replace("--", "- -") + " "));
            }
            XmlElement root = document.CreateElement("xbrli", "xbrl", InstanceNamespace);
            document.AppendChild(root);
            // These prefixes are declared on every instance; taxonomy prefixes follow, one for
            // each prefix resolved.
            root.SetAttribute("xmlns:link", LinkNamespace);
            root.SetAttribute("xmlns:xlink", XLinkNamespace);
            root.SetAttribute("xmlns:iso4217", Iso4217Namespace);
            root.SetAttribute("xmlns:xbrldi", DimensionNamespace);
            foreach (KeyValuePair<string, string> prefix in usedPrefixes)
            {
                root.SetAttribute("xmlns:" + prefix.Key, prefix.Value);
            }
            XmlElement schemaRef = document.CreateElement("link", "schemaRef", LinkNamespace);
            schemaRef.SetAttributeNode(document.CreateAttribute("xlink", "type", XLinkNamespace)).Value = "simple";
            // The href is the schema path as loaded, a file path or a URL.
            schemaRef.SetAttributeNode(document.CreateAttribute("xlink", "href", XLinkNamespace)).Value = builder.schemaLocation;
            root.AppendChild(schemaRef);
            // Contexts and units are appended before the facts that refer to them.
            foreach (XmlElement context in contexts.Values)
            {
                root.AppendChild(context);
            }
            foreach (XmlElement unit in units.Values)
            {
                root.AppendChild(unit);
            }
            foreach (XmlElement fact in facts)
            {
                root.AppendChild(fact);
            }
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // UTF-8 without a byte order mark.
            settings.Encoding = new UTF8Encoding(false);
            // XmlWriter.Create replaces any existing file at the path.
            using (XmlWriter xmlWriter = XmlWriter.Create(path, settings))
            {
                document.Save(xmlWriter);
            }
        }

        private string ContextOf(string period, bool instant, string memberPath)
        {
            DateTime[] range = dates[period];
            // Instants are named "I" plus the end date and durations "D" plus start, "_" and end,
            // each as yyyyMMdd; the conditional covers only the prefix part, so the end date is
            // added in both cases.
            string id = (instant ? "I" : "D" + range[0].ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "_") + range[1].ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            // A column added in a table's details keeps its member alone: it is named on its axis, as the member table gives it.
            DataRow memberRow = builder.GetDefinitionIndex().Rows.Find(memberPath);
            if (memberRow != null)
            {
                memberPath = ValueConverter.bpf(memberRow["MemberIds"]);
            }
            if (memberPath != string.Empty)
            {
                string suffix;
                // Example: the first path seen adds "_M1" to the id, a second different path
                // "_M2".
                if (!memberPaths.TryGetValue(memberPath, out suffix))
                {
                    suffix = "_M" + (memberPaths.Count + 1);
                    memberPaths[memberPath] = suffix;
                }
                id += suffix;
            }
            // A context is built once per id; later facts with the same period, kind and path
            // reuse it.
            if (contexts.ContainsKey(id))
            {
                return id;
            }
            XmlElement context = Element("context");
            context.SetAttribute("id", id);
            // Only a preview carries the id again as an annotation; Annotate drops the empty value
            // otherwise.
            Annotate(context, StringTable.ku(2103593004), preview ? id : string.Empty);
            XmlElement entity = (XmlElement)context.AppendChild(Element("entity"));
            XmlElement identifierElement = (XmlElement)entity.AppendChild(Element("identifier"));
            identifierElement.SetAttribute("scheme", IdentifierScheme);
            identifierElement.InnerText = identifier;
            if (memberPath != string.Empty)
            {
                XmlElement segment = (XmlElement)entity.AppendChild(Element("segment"));
                // Parts that do not split into exactly an axis and a member are left out of the
                // segment; Declared records the prefixes of both, so an unknown one stops
                // GenerateReport.
                foreach (string part in memberPath.Split('>'))
                {
                    string[] axisAndMember = part.Trim().Split('#');
                    if (axisAndMember.Length == 2)
                    {
                        XmlElement member = (XmlElement)segment.AppendChild(document.CreateElement("xbrldi", "explicitMember", DimensionNamespace));
                        member.SetAttribute("dimension", Declared(QualifiedName(axisAndMember[0])));
                        member.InnerText = Declared(QualifiedName(axisAndMember[1]));
                    }
                }
            }
            else if (preview && markers.ContainsKey(period))
            {
                // Markers go only on contexts without a segment, and only in a preview.
                context.SetAttribute(StringTable.ku(2103592986), markers[period]);
            }
            XmlElement periodElement = (XmlElement)context.AppendChild(Element("period"));
            if (instant)
            {
                // An instant takes the period's end date.
                periodElement.AppendChild(Element("instant")).InnerText = range[1].ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            else
            {
                periodElement.AppendChild(Element("startDate")).InnerText = range[0].ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                periodElement.AppendChild(Element("endDate")).InnerText = range[1].ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            contexts[id] = context;
            return id;
        }

        private string UnitOf(string unit)
        {
            if (!units.ContainsKey(unit))
            {
                string lower = unit.ToLowerInvariant();
                XmlElement unitElement = Element("unit");
                unitElement.SetAttribute("id", unit);
                // Units are keyed case-sensitively; "pure" and "percent" map to xbrli:pure,
                // "shares" to xbrli:shares, anything else to the ISO 4217 code in upper case, so
                // "inr" keeps id "inr" with measure iso4217:INR, while "INR" would become a second
                // unit.
                unitElement.AppendChild(Element("measure")).InnerText = lower == "pure" || lower == "percent" ? "xbrli:pure" : lower == "shares" ? "xbrli:shares" : "iso4217:" + unit.ToUpperInvariant();
                units[unit] = unitElement;
            }
            return unit;
        }

        private XmlElement Element(string localName)
        {
            // All instance elements use the xbrli prefix, which the root declares.
            return document.CreateElement("xbrli", localName, InstanceNamespace);
        }

        // prefix_name (the form of the element tables) or prefix:name, as prefix:name.
        private static string QualifiedName(string name)
        {
            name = name.Trim();
            int separator = name.IndexOf('_');
            // Example: "abc_Revenue" becomes "abc:Revenue", and only the first underscore splits,
            // so "abc_Net_Sales" becomes "abc:Net_Sales"; a name that already has a colon, or
            // starts with or lacks an underscore, is kept.
            return name.IndexOf(':') > 0 || separator <= 0 ? name : name.Substring(0, separator) + ":" + name.Substring(separator + 1);
        }

        private string Declared(string qualifiedName)
        {
            // Called for its side effect: the prefix is recorded as used or missing, and the name
            // is returned unchanged.
            NamespaceOf(qualifiedName);
            return qualifiedName;
        }

        private string NamespaceOf(string qualifiedName)
        {
            int separator = qualifiedName.IndexOf(':');
            // A name without a prefix is looked up under the empty prefix.
            string prefix = separator > 0 ? qualifiedName.Substring(0, separator) : string.Empty;
            string uri;
            if (builder.namespaces.TryGetValue(prefix, out uri))
            {
                // Recorded so that Save declares this prefix on the root element.
                usedPrefixes[prefix] = uri;
                return uri;
            }
            if (!MissingPrefixes.Contains(prefix))
            {
                MissingPrefixes.Add(prefix);
            }
            return null;
        }
    }
}
