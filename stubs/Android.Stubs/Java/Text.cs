// Stands in for java.text.DecimalFormat (Mono.Android's Java.Text) for plain patterns such as "#.##":
// half-even rounding of the exact value as Java does, at least one digit ("0", "-0"), the current
// culture's decimal separator.
using System;
using System.Globalization;

namespace Java.Text
{
    public class DecimalFormat
    {
        readonly string pattern;
        readonly int fractionDigits;

        public DecimalFormat(string pattern)
        {
            this.pattern = pattern;
            int dot = pattern.IndexOf('.');
            fractionDigits = dot < 0 ? 0 : pattern.Length - dot - 1;
        }

        public string Format(double number)
        {
            string text;
            if (double.IsFinite(number) && Math.Abs(number) < 1e27)
            {
                // "F28" gives the double's exact digits, so a tie is rounded only when it really is one.
                decimal exact = decimal.Parse(number.ToString("F28", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                text = Math.Round(exact, fractionDigits, MidpointRounding.ToEven).ToString(pattern, CultureInfo.CurrentCulture);
            }
            else
            {
                text = number.ToString(pattern, CultureInfo.CurrentCulture);
            }
            return AtLeastOneDigit(text, double.IsNegative(number));
        }

        public string Format(long number)
        {
            return AtLeastOneDigit(number.ToString(pattern, CultureInfo.CurrentCulture), number < 0);
        }

        static string AtLeastOneDigit(string text, bool negative)
        {
            if (text.Length == 0 || text == CultureInfo.CurrentCulture.NumberFormat.NegativeSign)
                return negative ? CultureInfo.CurrentCulture.NumberFormat.NegativeSign + "0" : "0";
            return text;
        }
    }
}
