// The report builder of the cost audit and cost compliance reports, and the tests whether a schedule
// belongs to one of them (its applicability names the report).
public class CostRules : ReportBuilder
{
    public CostRules() : base()
    {
    }

    public static bool AppliesToAudit(string applicability)
    {
        return ValueConverter.ToText(applicability).Contains(StringTable.Get(2103683769));
    }

    public static bool AppliesToCompliance(string applicability)
    {
        return ValueConverter.ToText(applicability).Contains(StringTable.Get(2103683727));
    }

    public static bool IsAuditItem(string applicability)
    {
        return AppliesToAudit(applicability);
    }

    public static bool IsComplianceItem(string applicability)
    {
        return AppliesToCompliance(applicability);
    }
}
