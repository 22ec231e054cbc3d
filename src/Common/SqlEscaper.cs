// Escapes values placed between quotes in SQL and DataTable filters, and the company library helpers.
public static class SqlEscaper
{
    public static string Escape(string value)
    {
        return value == null ? string.Empty : value.Replace("'", "''");
    }

    public static string arn(string value) { return Escape(value); }

    public static string fixstr_2018(object value) { return Escape(ValueConverter.bpf(value)); }
}
