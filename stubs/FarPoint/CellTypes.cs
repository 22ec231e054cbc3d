// Stand-in for FarPoint Spread for WinForms: the cell types (how a cell shows, parses and exports its value).
// Written for the calls this program makes; Excel files are handed on to NPOI (see Excel.cs).
using System;
using System.Globalization;

namespace FarPoint.Win.Spread.CellType
{
    /// <summary>
    /// Only two formats are declared here, so the public enum's other date and time formats cannot
    /// be chosen. A cell can still show them through UserDefined with a pattern.
    /// </summary>
    public enum DateTimeFormat { ShortDate, UserDefined }

    public abstract class BaseCellType
    {
        internal virtual string Format(object value) => FormatGeneral(value);
        internal virtual object Parse(string text) => ParseGeneral(text);
        internal virtual string ExcelFormat => null;

        internal static string FormatGeneral(object value)
        {
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }
            if (value is DateTime date)
            {
                return date.TimeOfDay == TimeSpan.Zero ? date.ToShortDateString() : date.ToString(CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        internal static object ParseGeneral(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            double number;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
            {
                return number;
            }
            return text;
        }

        internal static bool TryNumber(object value, out double number)
        {
            number = 0;
            if (value == null || value is DBNull || value is DateTime || value is bool)
            {
                return false;
            }
            if (value is string text)
            {
                return double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number)
                    || double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            }
            try
            {
                number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class EditBaseCellType : BaseCellType
    {
        public bool WordWrap { get; set; }
    }

    public sealed class NumberCellType : EditBaseCellType
    {
        public int DecimalPlaces { get; set; } = 2;
        public double MaximumValue { get; set; } = 99999999999999d;
        public double MinimumValue { get; set; } = -99999999999999d;

        internal override string Format(object value)
        {
            double number;
            return TryNumber(value, out number) ? number.ToString("F" + Math.Max(0, DecimalPlaces), CultureInfo.CurrentCulture) : FormatGeneral(value);
        }

        internal override object Parse(string text)
        {
            double number;
            if (string.IsNullOrEmpty(text) || !TryNumber(text, out number))
            {
                return string.IsNullOrEmpty(text) ? null : text;
            }
            return Math.Max(MinimumValue, Math.Min(MaximumValue, number));
        }

        /// <summary>
        /// Always a plain fixed-decimal pattern with no thousands separator. For example, 3 places
        /// gives "0.000". FarPoint's number cell type can also show separators and currency
        /// symbols.
        /// </summary>
        internal override string ExcelFormat => DecimalPlaces > 0 ? "0." + new string('0', DecimalPlaces) : "0";
    }

    public sealed class ComboBoxCellType : BaseCellType
    {
        public string[] Items { get; set; } = new string[0];

        internal override object Parse(string text) => string.IsNullOrEmpty(text) ? null : text;
    }

    public sealed class DateTimeCellType : EditBaseCellType
    {
        public DateTimeFormat DateTimeFormat { get; set; }
        public string UserDefinedFormat { get; set; }

        private string Pattern => DateTimeFormat == DateTimeFormat.UserDefined && !string.IsNullOrEmpty(UserDefinedFormat) ? UserDefinedFormat : "d";

        internal override string Format(object value)
        {
            return value is DateTime date ? date.ToString(Pattern, CultureInfo.CurrentCulture) : FormatGeneral(value);
        }

        internal override object Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            DateTime date;
            if (DateTime.TryParseExact(text, Pattern, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return text;
        }

        internal override string ExcelFormat
        {
            get
            {
                string pattern = Pattern;
                if (pattern == "d")
                {
                    return "dd/mm/yyyy";
                }
                return pattern.IndexOfAny(new[] { 'h', 'H', 's' }) < 0 ? pattern.ToLowerInvariant() : pattern;
            }
        }
    }

    public sealed class HyperLinkCellType : BaseCellType
    {
        public string Text { get; set; }

        internal override string Format(object value) => string.IsNullOrEmpty(Text) ? FormatGeneral(value) : Text;

        internal override object Parse(string text) => string.IsNullOrEmpty(text) ? null : text;
    }
}
