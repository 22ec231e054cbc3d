/*
 * Runs the report engine end to end over a TestFiling. Each test writes its own fact and
 * dimensional rows to a fresh company database, generates the XBRL instance for the current
 * period, and runs a validator over a preview instance. Assertions compare the exact message texts
 * in the validator's error table and, through XPath, the contexts, units and facts of the instance
 * in document order. Because every Validator call generates a new preview, rows a test adds after
 * a first validation show up in the next one.
 */
using System.Data;
using System.Linq;
using System.Xml;
using Xunit;

// The report engine as the editor's RunReportGeneration and ShowReport call it: ReportFactory.Create(period).GenerateReport
// writes the instance of a filing, ReportFactory.CreateValidator(...).Validate checks the preview instance.
public class ReportEngineTests
{
    [Fact]
    public void CostAuditValidationReportsSalesWithoutProductRowsUntilTheProductTableHasARow()
    {
        TestFiling filing = new TestFiling();
        filing.Fact("in-ca_NetSalesRealisation", TestFiling.Current, "5000");
        // This is the exact message text; its period comes from TestFiling.Start and End.
        const string missingRows = "Since NetSalesRealisation has a value, this table needs at least one row for the period from 2018-04-01 to 2019-03-31";

        ReportValidator3 validator = filing.Validator(ReportFactory.ReportType.CostAudit);
        Assert.IsType<AuditReportBuilder>(validator);
        Assert.Contains(missingRows, Messages(validator.Validate()));

        // A product row with a quantity clears the message. A new Validator call is needed because
        // each call generates its own preview from the rows in the database at that moment.
        filing.Member("in-ca_QuantityProduced", TestFiling.Current, "in-ca_ProductOneMember", "12");
        string[] messages = Messages(filing.Validator(ReportFactory.ReportType.CostAudit).Validate());
        Assert.DoesNotContain(missingRows, messages);
        // The dimensional row must also produce a context that the validator can find.
        Assert.DoesNotContain(messages, m => m.StartsWith("No context found"));
    }

    [Fact]
    public void ReportBuilderWritesTheContextsUnitsAndFactsOfTheFiling()
    {
        TestFiling filing = new TestFiling();
        filing.Fact("in-ca_MaterialCost", TestFiling.Current, "1000");
        filing.Fact("in-ca_MaterialCost", TestFiling.Previous, "900");
        filing.Fact("in-ca_NameOfCompany", TestFiling.Previous, "Acme Cement");
        filing.Fact("in-ca_CapacityUtilisation", TestFiling.Current, "85");
        filing.Fact("in-ca_CategoryOfReport", TestFiling.Current, "Cost audit report");
        filing.Member("in-ca_QuantityProduced", TestFiling.Current, "in-ca_ProductOneMember", "12");

        XmlDocument instance = new XmlDocument();
        instance.Load(filing.Generate(ReportFactory.ReportType.CostAudit, false));
        XmlNamespaceManager ns = new XmlNamespaceManager(instance.NameTable);
        ns.AddNamespace("xbrli", "http://www.xbrl.org/2003/instance");
        ns.AddNamespace("xbrldi", "http://xbrl.org/2006/xbrldi");
        ns.AddNamespace("in-ca", "http://www.mca.gov.in/XBRL/2014/08/31/Taxonomy/CostAudit/in-ca");
        // A local function that returns the InnerText of each node the XPath selects, in document
        // order.
        string[] Texts(string path) => instance.SelectNodes(path, ns).Cast<XmlNode>().Select(n => n.InnerText).ToArray();

        // Contexts are named D<start>_<end> from the period dates, and the one that carries a
        // member adds _M1. The current year comes first because the periods are passed ordered by
        // SortOrder (current 0, previous 1).
        Assert.Equal(new[] { "D20180401_20190331", "D20170401_20180331", "D20180401_20190331_M1" }, Texts("//xbrli:context/@id"));
        Assert.Equal(new[] { TestFiling.Cin, TestFiling.Cin, TestFiling.Cin }, Texts("//xbrli:identifier"));
        Assert.Equal(new[] { "2018-04-01", "2019-03-31" }, Texts("//xbrli:context[@id='D20180401_20190331']/xbrli:period/*"));
        Assert.Equal(new[] { "in-ca:ProductOneMember" }, Texts("//xbrli:context[@id='D20180401_20190331_M1']//xbrldi:explicitMember[@dimension='in-ca:ProductAxis']"));
        // Percent and pure are separate units, but both measure xbrli:pure.
        Assert.Equal(new[] { "INR", "percent", "pure" }, Texts("//xbrli:unit/@id"));
        Assert.Equal(new[] { "iso4217:INR", "xbrli:pure", "xbrli:pure" }, Texts("//xbrli:unit/xbrli:measure"));
        // The cost statement is reported for both years, company information for the current year only.
        Assert.Equal(new[] { "D20180401_20190331", "INR", "0", "1000", "D20170401_20180331", "INR", "0", "900" }, Texts("//in-ca:MaterialCost/@* | //in-ca:MaterialCost/text()"));
        Assert.Empty(Texts("//in-ca:NameOfCompany"));
        // 85 is entered as a percent and written as the fraction 0.85, with decimals INF; the
        // monetary facts above get decimals 0.
        Assert.Equal(new[] { "D20180401_20190331", "percent", "INF", "0.85" }, Texts("//in-ca:CapacityUtilisation/@* | //in-ca:CapacityUtilisation/text()"));
        Assert.Equal(new[] { "D20180401_20190331", "Cost audit report" }, Texts("//in-ca:CategoryOfReport/@* | //in-ca:CategoryOfReport/text()"));
        // The product quantity goes to the member context and the pure unit.
        Assert.Equal(new[] { "D20180401_20190331_M1", "pure", "INF", "12" }, Texts("//in-ca:QuantityProduced/@* | //in-ca:QuantityProduced/text()"));
    }

    /// <summary>
    /// CostCompliance shares AuditReportBuilder with CostAudit, while the other two types get their
    /// own validator classes.
    /// </summary>
    [Theory]
    [InlineData(ReportFactory.ReportType.CostCompliance, typeof(AuditReportBuilder))]
    [InlineData(ReportFactory.ReportType.General, typeof(ReportValidator))]
    [InlineData(ReportFactory.ReportType.BalanceSheet, typeof(ReportValidator2))]
    public void EachReportTypeGetsItsValidator(ReportFactory.ReportType type, System.Type validator)
    {
        TestFiling filing = new TestFiling();
        filing.Fact("in-ca_MaterialCost", TestFiling.Current, "1000");

        Assert.IsType(validator, filing.Validator(type));
    }

    [Fact]
    public void RuleMessagesLoseThePrefixesButKeepTheWordAnd()
    {
        TestFiling filing = new TestFiling();
        filing.Fact("in-ca_NameOfCompany", TestFiling.Current, "Rao and Rao");
        filing.Fact("in-ca_NameOfCostAuditor", TestFiling.Current, "EVALUATION COPY");
        filing.Fact("in-ca_PermanentAccountNumberOfCompany", TestFiling.Current, "Rao and Rao");

        // This copy is not registered, so its instance names the company EVALUATION COPY.
        string[] messages = Messages(filing.Validator(ReportFactory.ReportType.CostAudit).Validate());
        Assert.Contains("The value EVALUATION COPY must differ from NameOfCompany, which is also EVALUATION COPY, in context D20180401_20190331.", messages);
        // The value Rao and Rao keeps its inner and in the message, while element names appear
        // without their in-ca prefix.
        Assert.Contains("The value Rao and Rao is not a valid PAN in context D20180401_20190331.", messages);
    }

    [Fact]
    public void AProductRowWithACodeNeedsItsQuantityAndARowWithBothKeepsTheRule()
    {
        TestFiling filing = new TestFiling();
        filing.Member("in-ca_ProductOrServiceCode", TestFiling.Current, "in-ca_ProductOneMember", "25232910");
        // The row holds a code but no quantity. The message has two spaces after the row name, as
        // the validator writes it.
        const string missingQuantity = "A value is required here because ProductOrServiceCode has a value in table ProductAxis for the row ProductAxis#ProductOneMember  for the period from 2018-04-01 to 2019-03-31.";

        Assert.Contains(missingQuantity, Messages(filing.Validator(ReportFactory.ReportType.CostAudit).Validate()));

        filing.Member("in-ca_QuantityProduced", TestFiling.Current, "in-ca_ProductOneMember", "12");
        // Once the quantity exists, no required-value message is left for any row.
        Assert.DoesNotContain(Messages(filing.Validator(ReportFactory.ReportType.CostAudit).Validate()), m => m.StartsWith("A value is required here because"));
    }

    [Fact]
    public void ATaxonomySchemaThatIsNotOnThisMachineStopsTheReportWithAMessage()
    {
        TestFiling filing = new TestFiling();
        filing.Fact("in-ca_MaterialCost", TestFiling.Current, "1000");

        string path, message;
        // A schema with no copy on this machine makes TryGenerate return false and put the reason
        // in message rather than throw.
        Assert.False(filing.TryGenerate(ReportFactory.ReportType.CostAudit, false, "http://www.mca.gov.in/XBRL/2099/entry.xsd", out path, out message));
        Assert.Equal("The taxonomy schema http://www.mca.gov.in/XBRL/2099/entry.xsd declares no namespace for: in-ca", message);
    }

    private static string[] Messages(DataTable errors)
    {
        // Each validator returns a DataTable with a string Message column; a DBNull there would
        // fail the cast.
        return errors.Rows.Cast<DataRow>().Select(row => (string)row["Message"]).ToArray();
    }
}
