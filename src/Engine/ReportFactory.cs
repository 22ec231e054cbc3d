using System;

// Creates the report builder and the validator that fit a report, and names the report kinds.
public static class ReportFactory
{
    public enum ReportType
    {
        General,
        BalanceSheet,
        PL,
        FinancialStatements,
        CostAudit,
        CostCompliance,
        BS = BalanceSheet,
        Balance = BalanceSheet
    }

    // The names of Standalone and Consolidated are compared with the nature of report in the instance.
    public enum BuildMode
    {
        Standalone,
        Consolidated,
        Standard,
        Yale,
        Harvard
    }

    // The values are the period kinds the validators compare with 1 (instant) and 2 (duration).
    public enum PeriodType
    {
        Instant = 1,
        DateRange = 2
    }

    public static ReportBuilder Create(string reportKey)
    {
        return new AccountReport(reportKey);
    }

    public static ReportValidator3 CreateValidator(string schemaPath, string outputPath, string instancePath, DateTime periodStart, DateTime periodEnd, ReportType type)
    {
        switch (type)
        {
            case ReportType.CostAudit:
            case ReportType.CostCompliance:
                return new AuditReportBuilder(schemaPath, instancePath, periodStart, periodEnd, type);
            case ReportType.General:
                return new ReportValidator(schemaPath, instancePath, periodStart, periodEnd, type);
            default:
                return new ReportValidator2(schemaPath, instancePath, periodStart, periodEnd, type);
        }
    }
}
