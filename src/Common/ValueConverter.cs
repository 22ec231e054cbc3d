/*
 * Every conversion goes through bpf, which turns null or DBNull into an empty string and anything
 * else into invariant-culture text, so none of these helpers throws on a missing value. Numbers
 * are read by bpa or boz after commas are stripped, and text that cannot be parsed gives zero. bpc
 * and boy build on bpa, so "2.6" becomes 3 and "0.0" reads as false. The SQL helpers double single
 * quotes, and bpn and bpp wrap settings text in UTF-8 Base64 for storage.
 */
using System;
using System.Globalization;
using System.Text;

// Null- and DBNull-tolerant conversions of grid, DataRow, XML and settings values, and the SQL
// literal helpers. Several names are one conversion under the names its callers use.
public static class ValueConverter
{
    /// <summary>
    /// The invariant culture keeps the decimal point as '.' whatever the regional settings are, so
    /// the invariant parsers below can read back what bpf produces.
    /// </summary>
    public static string bpf(object value)
    {
        return value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    public static string ToText(object value) { return bpf(value); }
    public static string ToStr(object value) { return bpf(value); }
    public static string CheckDBNull(object value) { return bpf(value); }
    public static string AsString(object value) { return bpf(value); }
    public static string FormatValue(object value) { return bpf(value); }
    public static string anyNull(object value) { return bpf(value); }
    public static string cmnStr(object value) { return bpf(value); }
    public static string ifStrTriPlus(object value) { return bpf(value); }
    public static string FixNullString(string value) { return bpf(value); }

    public static int bpc(object value)
    {
        // A bool is handled before bpa, because bpa would turn true into the text "True", fail to
        // parse it and return 0.
        if (value is bool)
        {
            return (bool)value ? 1 : 0;
        }
        // Math.Round rounds halves to even, so "2.5" gives 2 and "3.5" gives 4.
        return (int)Math.Round(bpa(value));
    }

    public static int ToInt(object value) { return bpc(value); }
    public static int ToInt32(object value) { return bpc(value); }
    public static int ToInteger(object value) { return bpc(value); }

    public static bool boy(object value)
    {
        if (value is bool)
        {
            return (bool)value;
        }
        string text = bpf(value).Trim();
        bool result;
        if (bool.TryParse(text, out result))
        {
            return result;
        }
        // Text that is not "true" or "false" (in any case) counts as true only when it reads as a
        // nonzero number: "1" and "-2" are true, while "", "no" and "0" are false.
        return bpa(text) != 0;
    }

    public static bool ToBool(object value) { return boy(value); }
    public static bool ToBoolean(object value) { return boy(value); }
    public static bool boBoolDBNull(object value) { return boy(value); }
    public static bool cmnBool(object value) { return boy(value); }

    public static bool box(object value)
    {
        // Whitespace-only text counts as empty, just like null or DBNull.
        return bpf(value).Trim().Length == 0;
    }

    public static bool bow(object value) { return box(value); }
    public static bool IsEmpty(object value) { return box(value); }
    public static bool IsBlank(object value) { return box(value); }
    public static bool IsNullOrEmpty(object value) { return box(value); }

    public static bool isnumber(string value)
    {
        double number;
        // Unlike bpa, commas are not removed here, but NumberStyles.Any still accepts them as
        // thousands separators, so "1,000" is a number here too.
        return double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out number);
    }

    public static double bpa(object value)
    {
        if (value is double)
        {
            // A boxed double is returned as it is, with no trip through text.
            return (double)value;
        }
        double number;
        // Commas are treated as thousands separators and dropped, so "1,234.5" gives 1234.5; text
        // that still does not parse gives 0.
        string text = bpf(value).Trim().Replace(",", string.Empty);
        return double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out number) ? number : 0d;
    }

    public static double ToDouble(object value) { return bpa(value); }

    public static decimal boz(object value)
    {
        decimal number;
        string text = bpf(value).Trim().Replace(",", string.Empty);
        // Decimal parsing comes first so the digits stay exact; text that decimal cannot read
        // falls back to bpa, which gives 0 when it cannot read it either.
        if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
        {
            return number;
        }
        return (decimal)bpa(value);
    }

    public static decimal ToDecimal(object value) { return boz(value); }
    public static decimal ToNumber(object value) { return boz(value); }

    public static DateTime bpl(object value)
    {
        if (value is DateTime)
        {
            return (DateTime)value;
        }
        DateTime date;
        string text = bpf(value).Trim();
        // The invariant culture is tried first, so an ambiguous day/month pair is read month
        // first; only text the invariant parser rejects gets the regional reading.
        if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
            || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
        {
            return date;
        }
        // DateTime.MinValue marks text that neither culture can read, empty input included.
        return DateTime.MinValue;
    }

    public static DateTime ToDate(object value) { return bpl(value); }
    public static DateTime ToDateTime(object value) { return bpl(value); }

    public static string bpr(string value)
    {
        // Dots and slashes both become dashes, so " 1.2/3 " gives "1-2-3".
        return bpf(value).Trim().Replace('.', '-').Replace('/', '-');
    }

    public static string bpg(object value)
    {
        // Each single quote is doubled so the text can sit inside a SQL string literal: "it's"
        // becomes "it''s".
        return bpf(value).Replace("'", "''");
    }

    public static string ToSqlText(string value) { return bpg(value); }

    public static string ToSqlValue(object value)
    {
        return value is bool ? ((bool)value ? "1" : "0") : bpg(value);
    }

    public static string ToSqlQuotedOrNull(object value)
    {
        // Empty or whitespace-only input becomes the bare keyword NULL, not a quoted empty string.
        return box(value) ? "NULL" : "'" + bpg(value) + "'";
    }

    public static string cmnCorrectDBValue(string value)
    {
        return "'" + bpg(value) + "'";
    }

    public static string ReplaceText(string text, string find, string replace)
    {
        return bpf(text).Replace(find, replace);
    }

    public static string bpn(string value)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(bpf(value)));
    }

    public static string bpp(string value)
    {
        // bpp undoes bpn; input that is not valid Base64 gives an empty string instead of an
        // exception.
        try
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(bpf(value)));
        }
        catch (FormatException)
        {
            return string.Empty;
        }
    }
}
