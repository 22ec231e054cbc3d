internal sealed partial class NamespacedXmlRecord : ReportValidator3 {
    /// <summary>
    /// The six text fields start as empty strings rather than null.
    /// </summary>
    private string firstText = string.Empty;
    private string secondText = string.Empty;
    private string thirdText = string.Empty;
    private string fourthText = string.Empty;
    private string fifthText = string.Empty;
    private string sixthText = string.Empty;
    private IDatabase database = ProviderFactory.CreateProvider(true);
    public NamespacedXmlRecord(string companyId, string companyName, System.DateTime periodStart, System.DateTime periodEnd, ReportFactory.ReportType reportType) : base(companyId, companyName, periodStart, periodEnd, reportType) {
        dataSource = new RecordRules();
        // The manager shares xmlDocument's name table, so prefixed XPath queries against that
        // document resolve through it.
        namespaceManager = new System.Xml.XmlNamespaceManager(xmlDocument.NameTable);
        // The three prefix-to-URI pairs are registered here, so any query that uses these prefixes
        // works only after the constructor has run.
        namespaceManager.AddNamespace(StringTable.ku(2103593349), StringTable.ku(2103593361));
        namespaceManager.AddNamespace(StringTable.ku(2103598830), StringTable.ku(2103598842));
        namespaceManager.AddNamespace(StringTable.ku(2103597361), StringTable.ku(2103597315));
    }
}
