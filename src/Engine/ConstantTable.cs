using System.Collections;
using System.Data;

// Element lists of the validators, read once from the item options of the master database.
public static class ConstantTable
{
    private static string[] consolidatedExemptElements;
    private static ArrayList priorYearExemptElements;
    private static ArrayList shareholdingElements;

    // Elements reported only in a standalone report (prefix_name).
    public static string[] ConsolidatedExemptElements
    {
        get
        {
            if (consolidatedExemptElements == null)
            {
                consolidatedExemptElements = (string[])ReadOption("standalone", false).ToArray(typeof(string));
            }
            return consolidatedExemptElements;
        }
    }

    // Elements reported only for the current year (prefix_name, lower case).
    public static ArrayList PriorYearExemptElements
    {
        get
        {
            if (priorYearExemptElements == null)
            {
                ArrayList names = ReadOption("current", false);
                for (int i = 0; i < names.Count; i++)
                {
                    names[i] = ((string)names[i]).ToLower();
                }
                priorYearExemptElements = names;
            }
            return priorYearExemptElements;
        }
    }

    // Elements whose values are the shares of the shareholders (prefix:name, for XPath).
    public static ArrayList GetShareholdingElements()
    {
        if (shareholdingElements == null)
        {
            shareholdingElements = ReadOption("shareholding", true);
        }
        return shareholdingElements;
    }

    private static ArrayList ReadOption(string optionType, bool qualified)
    {
        ArrayList names = new ArrayList();
        DataTable options = ReportBuilder.Query(ProviderFactory.CreateProvider(true), "SELECT Element FROM ItemOption WHERE OptionType = '" + optionType + "' ORDER BY Element");
        foreach (DataRow row in options.Rows)
        {
            string name = ValueConverter.ToText(row[0]);
            int separator = name.IndexOf('_');
            names.Add(qualified && separator > 0 ? name.Substring(0, separator) + ":" + name.Substring(separator + 1) : name);
        }
        return names;
    }
}
