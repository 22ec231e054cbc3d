internal sealed partial class AuditReportBuilder : ReportValidator3 {
    private string Label = string.Empty;
    private string Description = string.Empty;
    private IDatabase Options = ProviderFactory.CreateProvider(true);
    /// <summary>
    /// The base constructor runs first, so xmlDocument is available by the time the namespace
    /// manager below is built from it.
    /// </summary>
    public AuditReportBuilder(string fileName, string entityName, System.DateTime periodStart, System.DateTime periodEnd, ReportFactory.ReportType reportType) : base(fileName, entityName, periodStart, periodEnd, reportType) {
        dataSource = new CostRules();
        // The manager uses the document's own name table, which must exist before the prefix
        // registrations that follow.
        namespaceManager = new System.Xml.XmlNamespaceManager(xmlDocument.NameTable);
        // Registers a prefix and namespace pair for XPath queries against xmlDocument.
        namespaceManager.AddNamespace(StringTable.ku(2103593349), StringTable.ku(2103593361));
        namespaceManager.AddNamespace(StringTable.ku(2103684022), StringTable.ku(2103683968));
    }
}
