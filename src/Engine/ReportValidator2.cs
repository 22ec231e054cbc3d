internal sealed partial class ReportValidator2 : ReportValidator3
{
    /// <summary>
    /// The string fields start empty rather than null, so reading one before it is assigned gives
    /// an empty string.
    /// </summary>
    private string entityCode = string.Empty;

    private string reportNature = string.Empty;

    private string thirdValue = string.Empty;

    private string fourthValue = string.Empty;

    private string fifthValue = string.Empty;

    private string currentContext = string.Empty;

    /// <summary>
    /// Field initializers run before the base constructor, so this provider already exists while
    /// the base constructor runs.
    /// </summary>
    private IDatabase scope = ProviderFactory.CreateProvider(true);

    public ReportValidator2(string path, string name, System.DateTime startDate, System.DateTime endDate, ReportFactory.ReportType reportType) : 
            base(path, name, startDate, endDate, reportType)
    {
        this.dataSource = new AccountReport();
        // The manager shares xmlDocument's name table, so xmlDocument must be non-null by this
        // point.
        this.namespaceManager = new global::System.Xml.XmlNamespaceManager(this.xmlDocument.NameTable);
        // Registers three prefix-to-namespace pairs, each read from StringTable.
        this.namespaceManager.AddNamespace(StringTable.ku(2103593349), StringTable.ku(2103593361));
        this.namespaceManager.AddNamespace(StringTable.ku(2103598830), StringTable.ku(2103448920));
        this.namespaceManager.AddNamespace(StringTable.ku(2103448983), StringTable.ku(2103449058));
    }
}
