/*
 * Checks an XBRL instance document against element and enumeration definitions and records every
 * problem it finds as a row in a DataTable. The constructor loads the instance, builds the error
 * table and turns each context into a ScheduleEntry keyed by its id, picking out current and prior
 * period entries along the way. Validate then loads the schema through ReportBuilder and passes
 * the selected fact nodes to ValidateNodes, which recurses into container children. Each failed
 * check calls AddError, which numbers the row and attaches a help path named after the
 * ValidationRule. CheckRequiredRules, CheckSignedValues and CheckNonPositiveValues are public
 * checks that take their own node lists, read the same rules dictionary and write into the same
 * table, so the constructor must have finished first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

/// <summary>
/// Here the XBRL File is analysed 
/// </summary>
public class ReportValidator3
{
    /// <summary>
    /// Supplies the element and enumeration tables. Validate loads its schema from reportKey only
    /// when IsLoaded is false, so a builder that is already loaded when Validate runs is used as it
    /// is.
    /// </summary>
    public ReportBuilder dataSource = new ReportBuilder();
    /// <summary>
    /// Maps each context id to its parsed period entry and is rebuilt by LoadContexts. When an id
    /// repeats, the context read last is kept. ValidateNodes, FormatPeriod and CheckRequiredRules
    /// all look contexts up here.
    /// </summary>
    protected Dictionary<string, ScheduleEntry> rules;
    /// <summary>
    /// this is used to get the unique id to each row of error list
    /// </summary>
    private int errorId;
    /// <summary>
    /// Set by LoadContexts to a date-range entry whose target matches the current-period key, and
    /// left null when none matches. IsCurrentOrPriorRule reads its label directly.
    /// </summary>
    protected ScheduleEntry currentPeriodRule;
    /// <summary>
    /// Set by LoadContexts to a date-range entry whose target matches the prior-period key. When it
    /// is set, its dates replace the computed prior period.
    /// </summary>
    protected ScheduleEntry priorPeriodRule;
    /// <summary>
    /// Set to an instant entry carrying the current-period target. IsCurrentOrPriorRule reads its
    /// label first, so it needs this field to be set.
    /// </summary>
    protected ScheduleEntry currentContextRule;
    /// <summary>
    /// Set to an instant entry carrying the prior-period target.
    /// </summary>
    protected ScheduleEntry priorContextRule;
    /// <summary>
    /// from this unit and context info are accessed on XML file
    /// </summary>
    protected XmlNamespaceManager namespaceManager;
    /// <summary>
    /// A new instance starts with this false, so the constructor always loads instanceFile and then
    /// sets it true.
    /// </summary>
    public bool isLoaded;
    /// <summary>
    /// Here the errors are bound 
    /// </summary>
    protected DataTable resultTable = new DataTable(StringTable.ku(2103593402));
    /// <summary>
    /// It holds the validation file
    /// </summary>
    protected string reportKey = string.Empty;
    /// <summary>
    /// Reporting period start. The constructor stores the caller's date here, and LoadContexts
    /// replaces it when a date-range context carries the current-period target.
    /// </summary>
    protected DateTime periodStart = default(DateTime);
    /// <summary>
    /// Reporting period end. It is replaced in the same way as periodStart.
    /// </summary>
    protected DateTime periodEnd = default(DateTime);
    /// <summary>
    /// Prior period start, derived in LoadContexts from the month span of the constructor's dates
    /// unless a prior-period context overrides it.
    /// </summary>
    protected DateTime priorPeriodStart = default(DateTime);
    /// <summary>
    /// Prior period end, which by default is the day before the constructor's periodStart.
    /// </summary>
    protected DateTime priorPeriodEnd = default(DateTime);
    /// <summary>
    /// XBRL File 
    /// </summary>
    public XmlDocument xmlDocument = new XmlDocument();
    /// <summary>
    /// Holds the instance to the Database call function
    /// </summary>
    private IDatabase database = ProviderFactory.CreateProvider();
    /// <summary>
    /// Indicates the validation is General or special ones
    /// </summary>
    public ReportFactory.ReportType reportType = ReportFactory.ReportType.General;
    /// <summary>
    /// It holds the curent context ID
    /// </summary>
    private string currentContextRef = string.Empty;
    /// <summary>
    /// This class is used to Analyse only the XBRL File
    /// </summary>
    /// <param name="validationFile">is the Validation file path</param>
    /// <param name="instanceFile">Is the XBRl instance file</param>
    /// <param name="startDate">Is the start date</param>
    /// <param name="endDate">Is the Enddate</param>
    /// <param name="validationType">Report type</param>
    public ReportValidator3(string validationFile, string instanceFile, DateTime startDate, DateTime endDate, ReportFactory.ReportType validationType)
    {
        // The error table has to exist before any check runs, because AddError writes into it.
        // Every XPath query in this class resolves its prefix through the namespace registered
        // next.
        CreateErrorTable();
        namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
        namespaceManager.AddNamespace(StringTable.ku(2103593349), StringTable.ku(2103593361));
        reportType = validationType;
        periodStart = startDate;
        periodEnd = endDate;
        reportKey = validationFile;
        if (!isLoaded)
        {
            xmlDocument.Load(instanceFile);
            isLoaded = true;
        }
        // LoadContexts runs only after the dates are stored, because it derives the prior period
        // from them and may then overwrite both.
        LoadContexts();
    }
    /// <summary>
    /// Creating Error Table Strucutre
    /// </summary>
    private void CreateErrorTable()
    {
        // Replaces the table built by the field initializer with one of fourteen columns, where
        // the id and category columns are int and the rest hold strings. Several of these column
        // keys are the same StringTable keys that ValidateNodes later uses as fact attribute
        // names, and AddError fills the columns by those keys.
        resultTable = new DataTable();
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103594645), typeof(int)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103594730)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103594751)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103594711)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103593253), typeof(int)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103593268)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103602831)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103593230)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103593240)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103593317)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103593328)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103593285)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103593302)));
        resultTable.Columns.Add(new DataColumn(StringTable.ku(2103593382)));
    }
    /// <summary>
    /// Analyses the XBRL and retrives all the contexts, then add to the list
    /// </summary>
    private void LoadContexts()
    {
        // Every call starts a new dictionary, so no entry carries over from an earlier load.
        rules = new Dictionary<string, ScheduleEntry>();
        // isActive is declared outside the loop and only ever set to true. Once one context has
        // flag nodes, every later context passes true to the first SetIsActive call, though the
        // second SetIsActive call below replaces that value.
        bool isActive = false;
        XmlNodeList contextNodes = xmlDocument.SelectNodes(StringTable.ku(2103593465), namespaceManager);
        int index;
        XmlNode contextNode;
        XmlNodeList flagNodes;
        string contextId;
        string source;
        XmlNodeList instantNodes;
        XmlNode instantNode;
        ScheduleEntry instantEntry;
        XmlNodeList startNodes, endNodes;
        XmlNode startNode, endNode;
        ScheduleEntry rangeEntry;
        // Each context node yields exactly one entry, either instant or date range, stored under
        // its id attribute; a missing id attribute becomes the empty-string key.
        for (index = 0; index < contextNodes.Count; index++)
        {
            contextNode = contextNodes[index];
            flagNodes = contextNode.SelectNodes(StringTable.ku(2103593433), namespaceManager);
            if (flagNodes.Count > 0)
            {
                isActive = true;
            }
            contextId = GetAttributeValue(contextNode, StringTable.ku(2103593004));
            source = GetAttributeValue(contextNodes[index], StringTable.ku(2103593302));
            instantNodes = contextNode.SelectNodes(StringTable.ku(2103593019), namespaceManager);
            // A context with an instant child becomes an Instant entry dated from that child's
            // text. Any other context is treated as a date range.
            if (instantNodes.Count > 0)
            {
                instantNode = instantNodes[0];
                instantEntry = new ScheduleEntry();
                instantEntry.SetKind(ReportFactory.PeriodType.Instant);
                instantEntry.SetEndedAt(ValueConverter.bpl(instantNode.InnerText));
                instantEntry.SetLabel(contextId);
                instantEntry.SetIsActive(isActive);
                instantEntry.SetSource(source);
                instantEntry.SetTarget(GetAttributeValue(contextNode, StringTable.ku(2103592986)));
                // This second SetIsActive overrides the flag-node result. The entry counts as
                // active only when the context carries a non-empty value for this attribute, and
                // CheckRequiredRules raises no Mandatory error for active entries.
                instantEntry.SetIsActive(GetAttributeValue(contextNode, StringTable.ku(2103593230)) != string.Empty);
                rules[contextId] = instantEntry;
            }
            else
            {
                startNodes = contextNode.SelectNodes(StringTable.ku(2103593064), namespaceManager);
                endNodes = contextNode.SelectNodes(StringTable.ku(2103593037), namespaceManager);
                // XmlNodeList returns null for an index past the end. A missing start or end
                // element therefore leaves that date at default(DateTime) below instead of
                // throwing.
                startNode = startNodes[0];
                endNode = endNodes[0];
                rangeEntry = new ScheduleEntry();
                rangeEntry.SetKind(ReportFactory.PeriodType.DateRange);
                // The start date is stored through SetCreatedAt and the end date through
                // SetStartedAt. The current and prior assignments and FormatPeriod read them back
                // in that same sense.
                rangeEntry.SetCreatedAt(startNode != null ? ValueConverter.bpl(startNode.ChildNodes[0].Value) : default(DateTime));
                rangeEntry.SetStartedAt(endNode != null ? ValueConverter.bpl(endNode.ChildNodes[0].Value) : default(DateTime));
                rangeEntry.SetLabel(contextId);
                rangeEntry.SetIsActive(isActive);
                rangeEntry.SetSource(source);
                rangeEntry.SetTarget(GetAttributeValue(contextNode, StringTable.ku(2103592986)));
                rangeEntry.SetIsActive(GetAttributeValue(contextNode, StringTable.ku(2103593230)) != string.Empty);
                rules[contextId] = rangeEntry;
            }
        }
        // Counts the months in the period, both ends included. A start in April of one year and an
        // end in March of the next gives |12 × (−1) + 4 − 3| + 1 = 12, and the order of the two
        // dates does not matter because of Math.Abs.
        int monthCount = Math.Abs((12 * (periodStart.Year - periodEnd.Year)) + periodStart.Month - periodEnd.Month) + 1;
        // The prior period is built from the constructor's dates, before the loop below can
        // replace periodStart and periodEnd with a current-period context. It starts monthCount
        // months before periodStart and ends the day before periodStart.
        priorPeriodStart = periodStart.AddMonths(-1 * monthCount);
        priorPeriodEnd = periodStart.AddDays(-1);
        ScheduleEntry entry;
        // Only entries with a non-empty target take part. Date ranges set both the period fields
        // and the rule fields, while instants set only the context rule fields. When several
        // entries carry the same target, the one enumerated last wins.
        foreach (string key in rules.Keys)
        {
            entry = rules[key];
            if (!(entry.GetTarget() == string.Empty))
            {
                if (entry.GetKind() == ReportFactory.PeriodType.DateRange)
                {
                    if (entry.GetTarget() == StringTable.ku(2103593132))
                    {
                        currentPeriodRule = entry;
                        periodStart = currentPeriodRule.GetCreatedAt();
                        periodEnd = currentPeriodRule.GetStartedAt();
                    }
                    else if (entry.GetTarget() == StringTable.ku(2103593150))
                    {
                        priorPeriodRule = entry;
                        priorPeriodStart = priorPeriodRule.GetCreatedAt();
                        priorPeriodEnd = priorPeriodRule.GetStartedAt();
                    }
                }
                else if (entry.GetTarget() == StringTable.ku(2103593132))
                {
                    currentContextRule = entry;
                }
                else if (entry.GetTarget() == StringTable.ku(2103593150))
                {
                    priorContextRule = entry;
                }
            }
        }
    }
    /// <summary>
    /// Runs the per-node checks over the facts selected from the instance and returns the shared
    /// error table. Rows accumulate: the table is created only in the constructor, so a second call
    /// appends its rows to those of the first. Nothing is checked when the schema yields no element
    /// rows or the selection finds no facts.
    /// </summary>
    public virtual DataTable Validate()
    {
        // The schema is loaded from the validation file path stored by the constructor.
        if (!dataSource.IsLoaded)
        {
            dataSource.LoadSchema(reportKey);
        }

        dataSource.Kind = reportType;
        DataTable elements = dataSource.GetElements();
        dataSource.GetEnumerations();
        if (elements.Rows.Count > 0)
        {
            System.Xml.XmlNodeList factNodes = xmlDocument.SelectNodes(StringTable.ku(2103593103), namespaceManager);
            if (factNodes.Count > 0)
            {
                ValidateNodes(factNodes);
            }
        }
        return resultTable;
    }
    /// <summary>
    /// Rquired for the recurive function
    /// </summary>
    /// <param name="nodes">Is the Parent Element node List</param>
    public void ValidateNodes(XmlNodeList nodes)
    {
        // ValidateNodes runs once for the selected facts and again, recursively, for the children
        // of every node whose data type matches the container key. Each call fetches the element
        // and enumeration tables again and reruns the lookup query.
        XmlNode node;
        DataRow elementRow = null;
        DataTable elementTable = dataSource.GetElements();
        DataTable enumerationTable = dataSource.GetEnumerations();
        DataRow[] existingErrors = null;
        string query = StringTable.ku(2103593187);
        // These rows back the IsExactKind check further down. The query runs on every call,
        // including the recursive ones.
        DataTable lookupTable = database.QueryTable(query);
        object value = string.Empty;
        string message = string.Empty;
        string dimensionName = string.Empty;
        string elementName = string.Empty;
        string contextRef = string.Empty;
        string pattern = string.Empty;
        string multiDim = string.Empty;
        string dimension = string.Empty;
        string dimensionValue = string.Empty;
        string unitRef = string.Empty;
        string contextId = string.Empty;
        if (nodes.Count > 0)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                // value is reset for each node because the enumeration branch rewrites it with
                // delimiters.
                value = string.Empty;
                node = nodes[i];
                if (node.InnerText != null)
                {
                    value = node.InnerText;
                }
                // The key joins prefix and local name with a fixed separator, and Rows.Find
                // matches it against the element table's primary key. A null row means the schema
                // does not describe the node, so only the identifier check below can apply to it.
                elementName = ValueConverter.bpf(node.Prefix) + StringTable.ku(2103593171) + ValueConverter.bpf(node.LocalName);
                elementRow = elementTable.Rows.Find(elementName);
                string identifier, dataType;
                List<DateTime> periodDates;
                ScheduleEntry childEntry;
                XmlNode childNode;
                string childContextId;
                int childIndex, dateIndex;
                string elementType;
                DataRow[] matches;
                decimal parsedDecimal;
                int pointIndex, decimalCount;
                string parentName;
                DateTime parsedDate;
                DataRow typeRow;
                string allowedValues, expectedLength;
                XmlNodeList relatedNodes;
                string valuePattern, periodContextId;
                ScheduleEntry periodEntry;
                int expectedPeriodKind;
                // The identifier check runs for any node whose composed name contains the marker,
                // even when the schema has no row for it. The identifier is the trimmed text of
                // the first node the selector finds, so the document must contain one. A
                // 21-character value is tested against the pattern, and any other length is an
                // error outright.
                if (elementName.Contains(StringTable.ku(2103593179)))
                {
                    xmlDocument.GetElementsByTagName(elementName.Trim('_'));
                    identifier = xmlDocument.SelectNodes(StringTable.ku(2103593765), namespaceManager)[0].InnerText.Trim();

                    if (identifier.Length == 21)
                    {
                        pattern = StringTable.ku(2103593744);
                        if (!Regex.IsMatch(ValueConverter.bpf(identifier), pattern))
                        {
                            message = StringTable.ku(2103593803) + ValueConverter.bpf(identifier) + StringTable.ku(2103593913);
                            // Before adding a row, the table is searched for a row with the same
                            // message. The same bad identifier is therefore reported once, however
                            // many matching nodes appear.
                            existingErrors = resultTable.Select(StringTable.ku(2103593958) + SqlEscaper.Escape(message) + StringTable.ku(2103599985));
                            if (existingErrors.Length == 0)
                            {
                                // This row uses category 2 and an empty attribute array, so its
                                // unit, dimension and context columns stay empty.
                                AddError(StringTable.ku(2103593521), message, 2, string.Empty, string.Empty, ValidationRule.CompanyCINNumber, string.Empty, new string[0]);
                            }
                        }
                    }
                    else
                    {
                        message = StringTable.ku(2103593503) + ValueConverter.bpf(identifier) + StringTable.ku(2103593562);
                        existingErrors = resultTable.Select(StringTable.ku(2103593958) + SqlEscaper.Escape(message) + StringTable.ku(2103599985));
                        if (existingErrors.Length == 0)
                        {
                            AddError(StringTable.ku(2103593521), message, 2, string.Empty, string.Empty, ValidationRule.CompanyCINNumber, string.Empty, new string[0]);
                        }
                    }
                }

                // Every check from here to the end applies only to elements described by the
                // schema.
                if (elementRow != null)
                {
                    // When the element row's flag is set, the parent element's qualified name,
                    // with ':' turned into '_', becomes the dimension name on every error for this
                    // node.
                    if (ValueConverter.boy(elementRow[StringTable.ku(2103593644)]))
                    {
                        dimensionName = node.ParentNode.Name.Replace(':', '_');
                    }
                    else
                    {
                        dimensionName = string.Empty;
                    }
                    dataType = ValueConverter.bpf(elementRow[StringTable.ku(2103593603)]).ToLower();
                    // These six attribute values are copied into each error row. The trailing
                    // array feeds AddError's unit, multi-dimension, dimension and dimension-value
                    // columns.
                    contextRef = GetAttributeValue(node, StringTable.ku(2103602831));
                    multiDim = GetAttributeValue(node, StringTable.ku(2103593230));
                    dimension = GetAttributeValue(node, StringTable.ku(2103593240));
                    dimensionValue = GetAttributeValue(node, StringTable.ku(2103593317));
                    unitRef = GetAttributeValue(node, StringTable.ku(2103593302));
                    contextId = GetAttributeValue(node, StringTable.ku(2103593612));
                    // Container branch: collects the dates of leaf children. A child counts as a
                    // leaf when its first child is not an element; leaves with an unknown context
                    // are skipped, and the rest contribute one date each.
                    if (dataType == StringTable.ku(2103593699))
                    {
                        periodDates = new List<DateTime>();
                        childNode = null;
                        childContextId = string.Empty;
                        if (node.ChildNodes.Count > 0)
                        {
                            for (childIndex = 0; childIndex < node.ChildNodes.Count; childIndex++)
                            {
                                childNode = node.ChildNodes[childIndex];
                                if (!(childNode.ChildNodes[0] is System.Xml.XmlElement))
                                {
                                    childContextId = GetAttributeValue(childNode, StringTable.ku(2103593612));
                                    if (!rules.TryGetValue(childContextId, out childEntry))
                                    {
                                        continue;
                                    }
                                    // When the lowercased kind name equals this key, EndedAt is
                                    // used, which LoadContexts sets for instants. Otherwise
                                    // StartedAt is used, which holds a range's end date.
                                    if (ValueConverter.bpf(childEntry.GetKind()).ToLower() == StringTable.ku(2103593711))
                                    {
                                        periodDates.Add(childEntry.GetEndedAt());
                                    }
                                    else
                                    {
                                        periodDates.Add(childEntry.GetStartedAt());
                                    }
                                }
                            }
                            // Each pair of neighbouring dates that differ adds one error: dates A,
                            // A, B give one error, and A, B, A give two. The message names
                            // childNode, the container's last child, and childContextId, read from
                            // the last leaf, whichever pair actually differed.
                            if (periodDates.Count > 1)
                            {
                                for (dateIndex = 1; dateIndex < periodDates.Count; dateIndex++)
                                {
                                    if (periodDates[dateIndex] != periodDates[dateIndex - 1])
                                    {
                                        AddError(elementName, StringTable.ku(2103593721) + childNode.Name + StringTable.ku(2103593687) + childContextId + StringTable.ku(2103596346), 0, dimensionName, contextRef, ValidationRule.None, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                    }
                                }
                            }
                            // Recursion runs after the date check, so the children's own errors
                            // follow the container's date errors in the table.
                            ValidateNodes(node.ChildNodes);
                        }
                        // Every attribute on a container node adds one error, even when the
                        // container has no children.
                        foreach (XmlAttribute attribute in node.Attributes)
                        {
                            AddError(elementName, StringTable.ku(2103596299) + attribute.Name + StringTable.ku(2103596403), 0, dimensionName, contextRef, ValidationRule.None, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                        }
                    }
                    else if ((dataType == StringTable.ku(2103596352)) && (node.ChildNodes.Count > 0) && !(node.ChildNodes[0] is System.Xml.XmlText))
                    {
                        // A node of this data type whose first child is not text gets one error.
                        // The continue then skips all remaining checks for it, including the
                        // period check.
                        AddError(elementName, StringTable.ku(2103596365), 0, dimensionName, contextRef, ValidationRule.None, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                        continue;
                    }

                    // The value checks and the period check at the end run only when this
                    // element-row flag is false. Container nodes also reach this point after their
                    // children have been checked.
                    if (!ValueConverter.boy(elementRow[StringTable.ku(2103599793)]))
                    {
                        // Two name-based checks: an element whose lowercased name contains either
                        // marker must have trimmed text matching that marker's pattern. Both
                        // report under ValidationRule.MembershipNumber with category 23.
                        if (elementName.ToLower().Contains(StringTable.ku(2103596418)) && (!Regex.IsMatch(ValueConverter.bpf(value).Trim(), StringTable.ku(2103596514))))
                        {
                            AddError(elementName, StringTable.ku(2103596535) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 23, dimensionName, contextRef, ValidationRule.MembershipNumber, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                        }
                        if (elementName.ToLower().Contains(StringTable.ku(2103596043)) && (!Regex.IsMatch(ValueConverter.bpf(value).Trim(), StringTable.ku(2103596128))))
                        {
                            AddError(elementName, StringTable.ku(2103596116) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 23, dimensionName, contextRef, ValidationRule.MembershipNumber, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                        }
                        // The lowercased type selects one branch in this order: exact lookup,
                        // numeric, fixed, option, then the enumeration table. An empty type skips
                        // them all but still reaches the period check.
                        elementType = ValueConverter.bpf(elementRow[StringTable.ku(2103592428)]).ToLower();
                        if (ValueConverter.bpf(elementType) != string.Empty)
                        {
                            if (ReportBuilder.IsExactKind(elementType))
                            {
                                // The value has one substring replaced and is trimmed and escaped
                                // before the filter looks for it in lookupTable. When multiDim is
                                // set, the message also names the cleaned multi-dimension value.
                                matches = lookupTable.Select(StringTable.ku(2103596844) + SqlEscaper.Escape(ValueConverter.bpf(value).Replace(StringTable.ku(2103599985), StringTable.ku(2103596806)).Trim()) + StringTable.ku(2103599985));
                                if (matches.GetLength(0) == 0)
                                {
                                    if (multiDim == string.Empty)
                                    {
                                        // AddError returns resultTable itself, so this assignment
                                        // leaves the field pointing at the same table.
                                        resultTable = AddError(elementName, StringTable.ku(2103596813) + value + StringTable.ku(2103596910) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 3, dimensionName, contextRef, ValidationRule.None, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                    }
                                    else
                                    {
                                        resultTable = AddError(elementName, StringTable.ku(2103596813) + value + StringTable.ku(2103596877) + multiDim.Replace(StringTable.ku(2103596990), string.Empty).Replace(StringTable.ku(2103596943), string.Empty) + StringTable.ku(2103596954) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 3, dimensionName, contextRef, ValidationRule.None, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                    }
                                }
                            }
                            else if (ReportBuilder.IsNumericTypeName(elementType))
                            {
                                // A value that decimal.TryParse rejects is reported, but the
                                // checks after it still run on the same text.
                                if (!decimal.TryParse(node.InnerText, out parsedDecimal))
                                {
                                    AddError(elementName, StringTable.ku(2103597026) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 4, dimensionName, contextRef, ValidationRule.NumericValue, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                }

                                // Reported when ValueConverter.bow returns true for this
                                // attribute's value. An absent attribute is passed in as an empty
                                // string.
                                if (ValueConverter.bow(GetAttributeValue(node, StringTable.ku(2103597005))))
                                {
                                    AddError(elementName, StringTable.ku(2103597023) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 0, dimensionName, contextRef, ValidationRule.NoUnit, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                }
                                if (ReportBuilder.IsSimpleType(elementType))
                                {
                                    pointIndex = node.InnerText.IndexOf(StringTable.ku(2103596035));
                                    if (pointIndex != -1)
                                    {
                                        // The Substring length is the text length minus the
                                        // position of the first '.' minus one. For "12.345" that
                                        // gives 6 − 2 − 1 = 3, which is accepted for CostAudit and
                                        // CostCompliance (up to three) and reported for every
                                        // other report type (up to two).
                                        decimalCount = node.InnerText.Substring(pointIndex + 1, (node.InnerText.Length - node.InnerText.IndexOf('.')) - 1).Length;
                                        if (reportType == ReportFactory.ReportType.CostAudit || reportType == ReportFactory.ReportType.CostCompliance)
                                        {
                                            if (decimalCount > 3)
                                            {
                                                AddError(elementName, StringTable.ku(2103596549) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 4, dimensionName, contextRef, ValidationRule.DecimalDigit, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                            }
                                        }
                                        else
                                        {
                                            if (decimalCount > 2)
                                            {
                                                AddError(elementName, StringTable.ku(2103596621) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 4, dimensionName, contextRef, ValidationRule.DecimalDigit, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                            }
                                        }
                                    }
                                    parentName = ValueConverter.bpf(node.ParentNode.LocalName);

                                    // The currency check applies only when the application context
                                    // is Read. A value whose parent is none of the three listed
                                    // elements must carry the expected lowercased attribute value,
                                    // or an IndianCurrencyCode error with category 2 is added.
                                    if (AppSettingsStore.GetCurrentContext() == AppSettingsStore.ContextHolder.Read)
                                    {
                                        if (parentName != StringTable.ku(2103596693) &&
                                            parentName != StringTable.ku(2103596785) &&
                                            parentName != StringTable.ku(2103595296) &&
                                            ValueConverter.bpf(GetAttributeValue(node, StringTable.ku(2103597005))).ToLower() != StringTable.ku(2103595291))
                                        {
                                            AddError(elementName, StringTable.ku(2103595361) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 2, dimensionName, contextRef, ValidationRule.IndianCurrencyCode, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                        }
                                    }
                                }
                            }
                            else if (ReportBuilder.IsFixedKind(elementType))
                            {
                                // Only two lowercased texts are accepted, and the text is not
                                // trimmed first. The message shows the raw context id rather than
                                // a formatted period.
                                if ((node.InnerText.ToLower() != StringTable.ku(2103595352)) && (node.InnerText.ToLower() != StringTable.ku(2103595429)))
                                {
                                    AddError(elementName, StringTable.ku(2103595441) + GetAttributeValue(node, StringTable.ku(2103593612)) + StringTable.ku(2103596035), 21, dimensionName, contextRef, ValidationRule.TrueFalse, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                }
                            }
                            else if (ReportBuilder.IsOptionKind(elementType))
                            {
                                parsedDate = System.DateTime.Now;
                                // DateTime.TryParse reads the trimmed text using the current
                                // culture, so the accepted formats depend on that culture.
                                if (!DateTime.TryParse(ValueConverter.bpf(node.InnerText).Trim(), out parsedDate))
                                {
                                    AddError(elementName, StringTable.ku(2103595505) + GetAttributeValue(node, StringTable.ku(2103593612)) + StringTable.ku(2103596035), 16, dimensionName, contextRef, ValidationRule.ValidDate, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                }
                            }
                            else
                            {
                                // Enumeration branch: the type name is looked up by primary key in
                                // the enumeration table. An unknown type, or one that IsExactKind
                                // accepts, is not checked here.
                                typeRow = enumerationTable.Rows.Find(elementType);
                                if ((typeRow != null) && (!ReportBuilder.IsExactKind(elementType)))
                                {
                                    if (ReportBuilder.IsContainsKind(ValueConverter.bpf(typeRow[StringTable.ku(2103595056)])))
                                    {
                                        // List test: the allowed list and the value are wrapped in
                                        // the same delimiter, so the containment test succeeds
                                        // only where the delimiter bounds the value on both sides.
                                        // value keeps this wrapping, and the message trims '$'
                                        // from it.
                                        allowedValues = StringTable.ku(2103595014) + ValueConverter.bpf(typeRow[StringTable.ku(2103595020)]) + StringTable.ku(2103595014);
                                        value = StringTable.ku(2103595014) + ValueConverter.bpf(value) + StringTable.ku(2103595014);
                                        if (!allowedValues.Contains(ValueConverter.bpf(value).Replace(StringTable.ku(2103595039), StringTable.ku(2103606950))))
                                        {
                                            AddError(elementName, StringTable.ku(2103595115) + ValueConverter.bpf(value).Trim('$') + StringTable.ku(2103595132) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 22, dimensionName, contextRef, ValidationRule.None, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                        }
                                    }
                                    else
                                    {

                                        // Length test: a negative required length, or a text
                                        // length that differs from it, leads to the error path
                                        // below unless one of the early exits applies.
                                        if ((ValueConverter.bpc(typeRow[StringTable.ku(2103595154)]) < 0) || (ValueConverter.bpf(value).Length != ValueConverter.bpc(typeRow[StringTable.ku(2103595154)])))
                                        {
                                            expectedLength = string.Empty;
                                            expectedLength = ValueConverter.bpf(typeRow[StringTable.ku(2103595154)]);

                                            // For three named elements the expected length shown
                                            // in the message is replaced, and a fourth element
                                            // gets a different replacement.
                                            if (elementName == StringTable.ku(2103595165) || elementName == StringTable.ku(2103595203) || elementName == StringTable.ku(2103595816))
                                            {
                                                expectedLength = StringTable.ku(2103595794);
                                            }

                                            if (elementName == StringTable.ku(2103595802))
                                            {
                                                expectedLength = StringTable.ku(2103595888);
                                            }

                                            // Those three elements pass at length 4 and the fourth
                                            // at length 6. The continue also skips the pattern and
                                            // period checks for the node.
                                            if (((elementName == StringTable.ku(2103595165) || elementName == StringTable.ku(2103595203) || elementName == StringTable.ku(2103595816)) && (ValueConverter.bpf(value).Length == 4)) ||
                                            (elementName == StringTable.ku(2103595802) && (ValueConverter.bpf(value).Length == 6)))
                                            {
                                                continue;
                                            }

                                            if (elementName == StringTable.ku(2103595203))
                                            {
                                                // For one element, a related fact is found by an
                                                // XPath built from this node's unit, dimension,
                                                // multi-dimension and dimension-value attributes.
                                                // When the first selector finds nothing, a second
                                                // one is tried.
                                                relatedNodes = xmlDocument.SelectNodes(StringTable.ku(2103595896) + unitRef + StringTable.ku(2103595910) + dimension + StringTable.ku(2103595930) + multiDim + StringTable.ku(2103596019) + dimensionValue + StringTable.ku(2103595973), namespaceManager);
                                                if (relatedNodes.Count == 0)
                                                {
                                                    relatedNodes = xmlDocument.SelectNodes(StringTable.ku(2103595980) + unitRef + StringTable.ku(2103595910) + dimension + StringTable.ku(2103595930) + multiDim + StringTable.ku(2103596019) + dimensionValue + StringTable.ku(2103595973), namespaceManager);
                                                }

                                                // When a related fact exists and its trimmed
                                                // lowercased text differs from the key, the length
                                                // error is dropped. The continue also bypasses the
                                                // pattern and period checks.
                                                if (relatedNodes.Count > 0 && ValueConverter.bpf(relatedNodes[0].InnerText).Trim().ToLower() != StringTable.ku(2103595539).ToLower())
                                                {
                                                    continue;
                                                }

                                            }

                                            if (multiDim == string.Empty)
                                            {
                                                AddError(elementName, StringTable.ku(2103595624) + ValueConverter.bpf(value) + StringTable.ku(2103595603) + expectedLength + StringTable.ku(2103595682) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 23, dimensionName, contextRef, ValidationRule.ElementLength, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                            }
                                            else
                                            {
                                                AddError(elementName, StringTable.ku(2103595624) + ValueConverter.bpf(value) + StringTable.ku(2103595603) + expectedLength + StringTable.ku(2103595694) + multiDim.Replace(StringTable.ku(2103596990), string.Empty).Replace(StringTable.ku(2103596943), string.Empty) + StringTable.ku(2103596954) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103595708)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 23, dimensionName, contextRef, ValidationRule.ElementLength, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                            }
                                        }
                                        // Pattern test: code-kind types use a fixed pattern. Other
                                        // types wrap the row's pattern column between a fixed
                                        // prefix and suffix.
                                        valuePattern = string.Empty;
                                        if (ReportBuilder.IsCodeKind(ValueConverter.bpf(typeRow[0])))
                                        {
                                            valuePattern = StringTable.ku(2103595667);
                                        }
                                        else
                                        {
                                            valuePattern = StringTable.ku(2103595717) + ValueConverter.bpf(typeRow[StringTable.ku(2103595725)]) + StringTable.ku(2103591013);
                                        }
                                        // The pattern test runs only when the pattern column is
                                        // non-empty or the type is code kind. Regex.IsMatch finds
                                        // a match anywhere in the text unless the pattern itself
                                        // is anchored.
                                        if ((ValueConverter.bpf(typeRow[StringTable.ku(2103595725)]) != string.Empty) || ReportBuilder.IsCodeKind(ValueConverter.bpf(typeRow[0])))
                                        {
                                            if (!Regex.IsMatch(ValueConverter.bpf(value), valuePattern))
                                            {
                                                if (multiDim == string.Empty)
                                                {
                                                    AddError(elementName, StringTable.ku(2103595743) + ValueConverter.bpf(value) + StringTable.ku(2103598393) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 23, dimensionName, contextRef, ValidationRule.ValuePattern, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                                }
                                                else
                                                {
                                                    AddError(elementName, StringTable.ku(2103595743) + ValueConverter.bpf(value) + StringTable.ku(2103598439) + multiDim.Replace(StringTable.ku(2103596990), string.Empty).Replace(StringTable.ku(2103596943), string.Empty) + StringTable.ku(2103596954) + FormatPeriod(GetAttributeValue(node, StringTable.ku(2103593302)), GetAttributeValue(node, StringTable.ku(2103593612))) + StringTable.ku(2103596035), 23, dimensionName, contextRef, ValidationRule.ValuePattern, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Period check: a context id that is missing from rules is reported as an
                        // error.
                        periodContextId = GetAttributeValue(node, StringTable.ku(2103593612));
                        if (periodContextId != string.Empty)
                        {
                            if (!rules.TryGetValue(periodContextId, out periodEntry))
                            {
                                AddError(elementName, StringTable.ku(2103598426) + periodContextId + StringTable.ku(2103598472), 0, dimensionName, contextRef, ValidationRule.None, periodContextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                            }
                            else
                            {
                                // The expected kind is 1 when the element's period column,
                                // lowercased, equals the same key the container branch compares
                                // kinds against, and 2 otherwise. The comparison with the entry's
                                // kind cast to int assumes ReportFactory.PeriodType uses those
                                // numeric values.
                                expectedPeriodKind = ValueConverter.bpc((ValueConverter.bpf(elementRow[StringTable.ku(2103598487)]).ToLower() == StringTable.ku(2103593711)) ? 1 : 2);
                                if (((int)periodEntry.GetKind()) != expectedPeriodKind)
                                {
                                    AddError(elementName, StringTable.ku(2103598566) + ((expectedPeriodKind == 1) ? StringTable.ku(2103598120) : StringTable.ku(2103598559)) + StringTable.ku(2103598138), 0, dimensionName, contextRef, ValidationRule.PeriodsMismatch, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                                }
                            }
                        }
                        else if ((periodContextId == string.Empty) && periodContextId != StringTable.ku(2103598090) && ValueConverter.bpf(elementRow[StringTable.ku(2103593603)]).ToLower() != StringTable.ku(2103593699))
                        {
                            // A fact with no context id is reported unless its data type is the
                            // container type; a container's contexts were looked up on its
                            // children in the container branch.
                            AddError(elementName, StringTable.ku(2103598106), 0, dimensionName, contextRef, ValidationRule.NoPeriods, contextId, new string[] { unitRef, multiDim, dimension, dimensionValue });
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// For each context whose kind equals periodKind, looks for a node carrying that context id.
    /// When none does and the entry is not active, a Mandatory error is added, tagged with the key
    /// and its source. found is reset for every key, so the method returns the result for the last
    /// key enumerated, which is false when that key's kind differs.
    /// </summary>
    public bool CheckRequiredRules(string elementName, XmlNodeList nodes, int periodKind, bool isMultiDimensional)
    {
        string dimensionName = string.Empty;
        bool found = false;
        string nodeContextId = string.Empty;
        string source = string.Empty;
        ScheduleEntry entry;
        int index;
        foreach (string key in rules.Keys)
        {
            dimensionName = string.Empty;
            found = false;
            entry = rules[key];
            source = entry.GetSource();
            if (periodKind == (int)entry.GetKind())
            {
                for (index = 0; index < nodes.Count; index++)
                {
                    // currentContextRef is a field, so it keeps the last scanned node's reference
                    // after the method returns, or an empty string after an error.
                    currentContextRef = GetAttributeValue(nodes[index], StringTable.ku(2103602831));
                    if (isMultiDimensional)
                    {
                        // The dimension name comes from the parent of the node last scanned, and
                        // only that value reaches the error row.
                        dimensionName = nodes[index].ParentNode.Name.Replace(':', '_');
                    }
                    else
                    {
                        dimensionName = string.Empty;
                    }
                    nodeContextId = GetAttributeValue(nodes[index], StringTable.ku(2103593612));
                    if (key == nodeContextId)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    currentContextRef = string.Empty;
                    if (!entry.GetIsActive())
                    {
                        // The source goes in as the first of four attribute entries, which
                        // AddError writes to the unit column because the array has more than one
                        // entry.
                        AddError(elementName, StringTable.ku(2103598150) + FormatPeriod(source, key), 3, dimensionName, currentContextRef, ValidationRule.Mandatory, key, new string[] { source, string.Empty, string.Empty, string.Empty });
                    }
                }
            }
        }
        return found;
    }
    /// <summary>
    /// Adds a NonNegative error for each negative value; for one named element, zero is reported as
    /// well. The multi-dimension attribute decides whether the message names the context id or the
    /// multi-dimension value. The method returns true whatever it finds.
    /// </summary>
    public bool CheckSignedValues(string elementName, XmlNodeList nodes, bool isMultiDimensional)
    {
        string dimensionName = string.Empty;
        string contextId = string.Empty;
        if (nodes.Count > 0)
        {
            for (int index = 0; index < nodes.Count; index++)
            {
                currentContextRef = GetAttributeValue(nodes[index], StringTable.ku(2103602831));
                if (nodes[index] != null)
                {
                    if (elementName == StringTable.ku(2103598245))
                    {
                        // ValueConverter.boz turns the text into a decimal. A value of 0 is
                        // reported here for this element but passes the general branch below.
                        if (ValueConverter.boz(nodes[index].InnerText) <= 0m)
                        {
                            contextId = GetAttributeValue(nodes[index], StringTable.ku(2103593612));
                            // Without a multi-dimension attribute the message ends in the context
                            // id. With one, it shows the cleaned dimension value followed by the
                            // formatted period.
                            if (GetAttributeValue(nodes[index], StringTable.ku(2103593230)) == string.Empty)
                            {
                                AddError(elementName, StringTable.ku(2103598230) + nodes[index].InnerText + StringTable.ku(2103598323) + contextId, 4, dimensionName, currentContextRef, ValidationRule.NonNegative, contextId, new string[] { GetAttributeValue(nodes[index], StringTable.ku(2103593302)), GetAttributeValue(nodes[index], StringTable.ku(2103593230)), GetAttributeValue(nodes[index], StringTable.ku(2103593240)), GetAttributeValue(nodes[index], StringTable.ku(2103593317)) });
                            }
                            else
                            {
                                AddError(elementName, StringTable.ku(2103598230) + nodes[index].InnerText + StringTable.ku(2103598883) + GetAttributeValue(nodes[index], StringTable.ku(2103593230)).Replace(StringTable.ku(2103596943), string.Empty) + StringTable.ku(2103596954) + FormatPeriod(GetAttributeValue(nodes[index], StringTable.ku(2103593302)), GetAttributeValue(nodes[index], StringTable.ku(2103593612))), 4, dimensionName, currentContextRef, ValidationRule.NonNegative, contextId, new string[] { GetAttributeValue(nodes[index], StringTable.ku(2103593302)), GetAttributeValue(nodes[index], StringTable.ku(2103593230)), GetAttributeValue(nodes[index], StringTable.ku(2103593240)), GetAttributeValue(nodes[index], StringTable.ku(2103593317)) });
                            }
                        }
                    }
                    else if (ValueConverter.boz(nodes[index].InnerText) < 0m)
                    {
                        contextId = GetAttributeValue(nodes[index], StringTable.ku(2103593612));
                        if (GetAttributeValue(nodes[index], StringTable.ku(2103593230)) == string.Empty)
                        {
                            AddError(elementName, StringTable.ku(2103598230) + nodes[index].InnerText + StringTable.ku(2103598859) + contextId, 4, dimensionName, currentContextRef, ValidationRule.NonNegative, contextId, new string[] { GetAttributeValue(nodes[index], StringTable.ku(2103593302)), GetAttributeValue(nodes[index], StringTable.ku(2103593230)), GetAttributeValue(nodes[index], StringTable.ku(2103593240)), GetAttributeValue(nodes[index], StringTable.ku(2103593317)) });
                        }
                        else
                        {
                            AddError(elementName, StringTable.ku(2103598230) + nodes[index].InnerText + StringTable.ku(2103598967) + GetAttributeValue(nodes[index], StringTable.ku(2103593230)), 4, dimensionName, currentContextRef, ValidationRule.NonNegative, contextId, new string[] { GetAttributeValue(nodes[index], StringTable.ku(2103593302)), GetAttributeValue(nodes[index], StringTable.ku(2103593230)), GetAttributeValue(nodes[index], StringTable.ku(2103593240)), GetAttributeValue(nodes[index], StringTable.ku(2103593317)) });
                        }
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Adds an error for each node whose value, as converted by ValueConverter.bpa, is zero or
    /// less: 0 and −5 are reported, and 1 is not. The method returns true regardless.
    /// </summary>
    public bool CheckNonPositiveValues(string elementName, XmlNodeList nodes, bool isMultiDimensional)
    {
        string dimensionName = string.Empty;
        if (nodes.Count > 0)
        {
            for (int index = 0; index < nodes.Count; index++)
            {
                currentContextRef = GetAttributeValue(nodes[index], StringTable.ku(2103598936));
                if (ValueConverter.bpa(nodes[index].InnerText) <= 0)
                {
                    // The dimension name is updated only for nodes that fail, so it always belongs
                    // to the node being reported.
                    if (isMultiDimensional)
                    {
                        dimensionName = nodes[index].ParentNode.Name.Replace(':', '_');
                    }
                    else
                    {
                        dimensionName = string.Empty;
                    }
                    string contextId = GetAttributeValue(nodes[index], StringTable.ku(2103593612));
                    if (GetAttributeValue(nodes[index], StringTable.ku(2103593230)) == string.Empty)
                    {
                        AddError(elementName, StringTable.ku(2103598230) + nodes[index].InnerText + StringTable.ku(2103599017) + contextId, 8, dimensionName, currentContextRef, ValidationRule.GreaterthanZeroCurrentPeriod_OneTupleShouldbePresent, contextId, new string[] { GetAttributeValue(nodes[index], StringTable.ku(2103593302)), GetAttributeValue(nodes[index], StringTable.ku(2103593230)), GetAttributeValue(nodes[index], StringTable.ku(2103593240)), GetAttributeValue(nodes[index], StringTable.ku(2103593317)) });
                    }
                    else
                    {
                        AddError(elementName, StringTable.ku(2103598230) + nodes[index].InnerText + StringTable.ku(2103599005) + GetAttributeValue(nodes[index], StringTable.ku(2103593230)), 8, dimensionName, currentContextRef, ValidationRule.GreaterthanZeroCurrentPeriod_OneTupleShouldbePresent, contextId, new string[] { GetAttributeValue(nodes[index], StringTable.ku(2103593302)), GetAttributeValue(nodes[index], StringTable.ku(2103593230)), GetAttributeValue(nodes[index], StringTable.ku(2103593240)), GetAttributeValue(nodes[index], StringTable.ku(2103593317)) });
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Here the Error List are Binded and Returned
    /// </summary>
    /// <param name="elementName">Validation Message</param>
    /// <param name="message">Error message as per the rule activity</param>
    /// <param name="category">Error category index</param>
    /// <param name="dimensionName">Dimensions type colume </param>
    /// <param name="contextRef">Context ref ID</param>
    /// <param name="rule">Rule activity type(Mandatory,percentage etc.)</param>
    /// <param name="contextId">ID of the Parent Element</param>
    /// <param name="attributes">Has Attributes</param>
    protected DataTable AddError(string elementName, string message, int category, string dimensionName, string contextRef, ValidationRule rule, string contextId, params string[] attributes)
    {
        // errorId only grows, so ids start at 1 and stay unique within one instance.
        errorId++;
        DataRow row;
        string helpPath;
        row = resultTable.NewRow();
        row[StringTable.ku(2103594645)] = errorId;
        // The element name has one separator substituted. The message has a placeholder replaced
        // by the element name and then a fixed set of substrings removed.
        row[StringTable.ku(2103594730)] = elementName.Replace(StringTable.ku(2103599810), StringTable.ku(2103593171));
        row[StringTable.ku(2103594751)] = string.Empty;
        row[StringTable.ku(2103594711)] = message.Replace(StringTable.ku(2103599054), elementName).Replace(StringTable.ku(2103598627), string.Empty).Replace(StringTable.ku(2103598636), string.Empty).Replace(StringTable.ku(2103598655), string.Empty).Replace(StringTable.ku(2103598598), string.Empty).Replace(StringTable.ku(2103596990), string.Empty).Replace(StringTable.ku(2103596943), string.Empty).Replace(StringTable.ku(2103598605), string.Empty).Replace(StringTable.ku(2103598622), string.Empty).Replace(StringTable.ku(2103598703), string.Empty).Replace(StringTable.ku(2103598713), string.Empty);
        row[StringTable.ku(2103593253)] = category;
        row[StringTable.ku(2103593268)] = dimensionName;
        // This column holds the element name with the same kinds of substrings stripped as the
        // message, without the placeholder step.
        row[StringTable.ku(2103593328)] = elementName.Replace(StringTable.ku(2103598627), string.Empty).Replace(StringTable.ku(2103598636), string.Empty).Replace(StringTable.ku(2103596990), string.Empty).Replace(StringTable.ku(2103596943), string.Empty).Replace(StringTable.ku(2103598622), string.Empty).Replace(StringTable.ku(2103598605), string.Empty).Replace(StringTable.ku(2103598703), string.Empty).Replace(StringTable.ku(2103598713), string.Empty);
        row[StringTable.ku(2103602831)] = contextRef;
        // Entries 1 to 3 fill the multi-dimension, dimension and dimension-value columns. Entry 0
        // fills the unit column only when at least two entries are passed, and a fifth entry fills
        // the last column. Calls that pass an empty array leave all of these columns empty.
        row[StringTable.ku(2103593230)] = ((attributes.Length > 1) ? attributes[1] : string.Empty);
        row[StringTable.ku(2103593240)] = ((attributes.Length > 2) ? attributes[2] : string.Empty);
        row[StringTable.ku(2103593317)] = ((attributes.Length > 3) ? attributes[3] : string.Empty);
        row[StringTable.ku(2103593302)] = ((attributes.Length > 1) ? attributes[0] : string.Empty);
        row[StringTable.ku(2103593382)] = ((attributes.Length > 4) ? ValueConverter.bpf(attributes[4]) : string.Empty);

        // The help path is the startup folder, a fixed part, the rule's enum name and a fixed
        // suffix, so renaming a ValidationRule member changes the path. For values shared with a
        // RuleNN alias, the name used is whichever one Enum.ToString returns.
        helpPath = Application.StartupPath + StringTable.ku(2103598667) + rule + StringTable.ku(2103598684);
        row[StringTable.ku(2103593285)] = helpPath;

        // The row is added only after every column is filled. The same table is returned, so
        // callers that assign the result keep their reference.
        resultTable.Rows.Add(row);
        return resultTable;
    }
    /// <summary>
    /// Returns the attribute's value, or an empty string when the attribute is absent.
    /// XmlNode.Attributes is null for nodes such as text, so the node passed in needs to be an
    /// element.
    /// </summary>
    protected string GetAttributeValue(XmlNode node, string name)
    {
        XmlAttribute attribute = node.Attributes[name];
        if (attribute != null)
        {
            return attribute.Value;
        }

        return string.Empty;
    }
    /// <summary>
    /// True when label equals the label of currentContextRule or currentPeriodRule.
    /// currentContextRule must be set, and currentPeriodRule too unless the first comparison
    /// already matches.
    /// </summary>
    protected bool IsCurrentOrPriorRule(string label)
    {
        if (label == currentContextRule.GetLabel() || label == currentPeriodRule.GetLabel())
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Returns the period text of the given context
    /// </summary>
    /// <param name="unitRef">Has Attributes</param>
    /// <param name="contextId">context id</param>
    /// <returns>Period text</returns>
    public string FormatPeriod(string unitRef, string contextId)
    {
        // The text depends only on contextId. Date ranges give a prefix, the start date, a joiner
        // and the end date, and instants give a prefix and the date, all formatted with the same
        // pattern. An unknown id gives an empty string, which callers append as it is.
        ScheduleEntry entry = null;
        rules.TryGetValue(contextId, out entry);
        if (entry != null)
        {
            if (entry.GetKind() == ReportFactory.PeriodType.DateRange)
            {
                return StringTable.ku(2103598761) + entry.GetCreatedAt().ToString(StringTable.ku(2103598782)) + StringTable.ku(2103598733) + entry.GetStartedAt().ToString(StringTable.ku(2103598782));
            }
            else
            {
                return StringTable.ku(2103598746) + entry.GetEndedAt().ToString(StringTable.ku(2103598782));
            }
        }
        else
        {
            return string.Empty;
        }
    }
    /// <summary>
    /// Splits a '&gt;'-separated path and keeps the text between the first and second '#' of each
    /// trimmed segment that has a '#', joining the pieces with a fixed separator. For "a#X &gt; b#Y
    /// &gt; c", X and Y are kept and c is skipped.
    /// </summary>
    protected string BuildElementPath(string path)
    {
        string text = path;
        string[] parts = text.Split('>');
        string result = string.Empty;
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = parts[i].Trim();
            if (!(parts[i] == string.Empty))
            {
                if (parts[i].Split('#').Length >= 2)
                {
                    result = result + parts[i].Split('#')[1] + StringTable.ku(2103598823);
                }
            }
        }
        // Two substrings are removed, and then whitespace and commas are trimmed from both ends of
        // the joined result.
        return result.Replace(StringTable.ku(2103596990), string.Empty).Replace(StringTable.ku(2103596943), string.Empty).Trim().Trim(',');
    }
    /// <summary>
    /// Rule identifiers that AddError writes into error rows through the help path. Members take
    /// consecutive values from zero in declaration order, so inserting one shifts every later
    /// value. The RuleNN aliases share values with the members they name and add no new values.
    /// </summary>
    public enum ValidationRule
    {
        None,
        Mandatory,
        MandatoryStandalone,
        MandatoryConsolidated,
        MandatoryCurrentYear,
        MandatoryDependency,
        MandatoryInMember,
        MandatoryDependencyInMember,
        NonNegative,
        Validity_Against_SystemDate,
        ValidPANNumber,
        MandatoryINR,
        DateBelow18Year,
        ValidityOfDateAgainst_SameTupleElement,
        NonNegativeAndLessThanElement,
        Percent,
        ElementMandatory_IfCorrespondingElementNotZero,
        DateDifference_NotBeGreaterThan18Months,
        ElementUnique_InTuples,
        MandatoryElement_If_YesNo_InTarget,
        DifferentCIN_FromElement,
        Country_MandatoryElement,
        Only_Commercial,
        Total_100_Percent,
        Product,
        ValidateAgainset_MaxDate,
        CompareTotalOfElements,
        TableMandatory,
        TableDependency,
        AllDetailsOfTable,
        Summation,
        MandatoryViceVersa,
        TableMandatoryElements,
        MembershipNumber,
        NumericValue,
        NoUnit,
        DecimalDigit,
        IndianCurrencyCode,
        TrueFalse,
        ValidDate,
        ValuePattern,
        CINElementLength,
        PeriodsMismatch,
        NoPeriods,
        NotInConsolidatedDocument,
        NotInPreviousYear,
        NoContextFound,
        ContentOfReport,
        TypeOfCashFlowStatement,
        NatureOfReport,
        CompanyCINNumber,
        DifferentFrom_TargetElement,
        MandatoryAtLeastOneElement,
        MemberDependency,
        MonetoryElements,
        ParentNotAvailble,
        ChildNotAvailble,
        ElementLength,
        GreaterthanZeroCurrentPeriod_OneTupleShouldbePresent,
        AllDetailsOfTuple,
        ValidityOfDateAgainst_NonSameTupleElement,
        TypeOfInstanceDocument,
        Differenceof18Months,
        ValidateAgainestTodaysDate,
        MandatoryElementIfCountryIsIndia,
        LessThanElementValue,
        MandatoryDependsOnElement,
        ProductGroupCodeAndName,
        SameProductCodeAndColumn,
        ProductGroupColumnInPreviousYear,
        SameElementTotalInMultipleTable,
        MaterialConsumed,
        DateDifference_MatchWithValue,
        MandatoryDependsOnDate,
        ElementDateLessThanOrGreaterThan,
        EqualNumberOfAuditors,
        CostOfConsumed,
        ValueOfProductOrService,
        SummationOfMember,
        YesInAtLeastOneMember,
        MembersDependsOnValue,
        CostSummation,
        NetSummation,
        TableDependsOnElementValue,
        ProductorServiceInfo,
        ProductDependency,
        DateGreaterThanElement,
        SameColumnValidation,
        CannotBreakDown,
        ContextNotProvided,
        FractionItemOutOfRange,
        ValidContextOverlap,
        /// <summary>
        /// Each alias is defined by name, so it stays equal to its target even if members are
        /// reordered.
        /// </summary>
        Rule4 = MandatoryCurrentYear,
        Rule5 = MandatoryDependency,
        Rule6 = MandatoryInMember,
        Rule19 = MandatoryElement_If_YesNo_InTarget,
        Rule20 = DifferentCIN_FromElement,
        Rule23 = Total_100_Percent,
        Rule27 = TableMandatory,
        Rule28 = TableDependency,
        Rule30 = Summation,
        Rule31 = MandatoryViceVersa,
        Rule32 = TableMandatoryElements,
        Rule37 = IndianCurrencyCode,
        Rule39 = ValidDate,
        Rule45 = NotInPreviousYear,
        Rule62 = Differenceof18Months,
        Rule63 = ValidateAgainestTodaysDate,
        Rule64 = MandatoryElementIfCountryIsIndia,
        Rule65 = LessThanElementValue,
        Rule67 = ProductGroupCodeAndName,
        Rule68 = SameProductCodeAndColumn,
        Rule69 = ProductGroupColumnInPreviousYear,
        Rule70 = SameElementTotalInMultipleTable,
        Rule71 = MaterialConsumed,
        Rule72 = DateDifference_MatchWithValue,
        Rule73 = MandatoryDependsOnDate,
        Rule74 = ElementDateLessThanOrGreaterThan,
        Rule75 = EqualNumberOfAuditors,
        Rule76 = CostOfConsumed,
        Rule77 = ValueOfProductOrService,
        Rule78 = SummationOfMember,
        Rule79 = YesInAtLeastOneMember,
        Rule80 = MembersDependsOnValue,
        Rule81 = CostSummation,
        Rule82 = NetSummation,
        Rule83 = TableDependsOnElementValue,
        Rule87 = SameColumnValidation
    }
}
