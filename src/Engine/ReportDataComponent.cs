using System;
using System.Data;

// The report builder behind ReportValidator: which schedules belong to the first (0) or second (1)
// category of report, and which values a standalone or consolidated report may hold.
public class ReportDataComponent : ReportBuilder
{
    public ReportDataComponent() : base()
    {
    }

    public bool IsFirstCategorySchedule(string schedule)
    {
        return IsInCategory(schedule, "0");
    }

    public bool IsSecondCategorySchedule(string schedule)
    {
        return IsInCategory(schedule, "1");
    }

    public bool IsValueExpected(string element, string schedule, bool currentContext)
    {
        string name = element.Replace(':', '_');
        if (Mode == ReportFactory.BuildMode.Consolidated && Array.IndexOf(ConstantTable.ConsolidatedExemptElements, name) >= 0)
        {
            return false;
        }
        return currentContext || ConstantTable.PriorYearExemptElements.IndexOf(name.ToLower()) < 0;
    }

    // A schedule is in a category when one of its elements names that category in its applicability
    // (a comma-separated list); an element with no applicability belongs to both.
    private bool IsInCategory(string schedule, string category)
    {
        foreach (DataRow row in GetElementSchedules().Select("Schedule = '" + SqlEscaper.Escape(schedule) + "'"))
        {
            string applicability = ValueConverter.ToText(row["Applicability"]).Replace(" ", string.Empty);
            if (applicability == string.Empty || Array.IndexOf(applicability.Split(','), category) >= 0)
            {
                return true;
            }
        }
        return false;
    }
}
