using System;
using System.Globalization;

namespace Prisanor.RENNENEX.Common
{
    public class Utilities
    {
        /// <summary>
        /// True when the value's text reads as a number in the current culture, the same way
        /// decimal.Parse and Convert.ToDecimal read it, so a value that passes converts without
        /// error. Null is not numeric.
        /// </summary>
        public static bool IsNumeric(object value)
        {
            if (value == null)
                return false;
            decimal result;
            return decimal.TryParse(value.ToString(), NumberStyles.Number, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// The message of the exception followed by those of its inner exceptions, one a line.
        /// </summary>
        public static string ExceptionToString(Exception ex)
        {
            string errmsg = ex.Message;
            if (ex.InnerException != null)
            {
                errmsg += "\r\n" + ExceptionToString(ex.InnerException);
            }
            return errmsg;
        }

        /// <summary>
        /// True for the four arithmetic operators of an equation: + - * /.
        /// </summary>
        public static bool IsOperator(string value)
        {
            return value == "+" || value == "-" || value == "*" || value == "/";
        }

        /// <summary>
        /// Reads "hours:minutes", or whole hours, as a number of minutes: "2:15" is 135 and "-2:15"
        /// is -135. Errors are told by the message text alone: "TooManyParts" for more than one
        /// colon, "EntryNotNumeric" for a part that is not a number.
        /// </summary>
        public static decimal HoursMinutesStringToDecimal(string value)
        {
            string[] parts = value.Trim().Split(':');
            if (parts.Length > 2)
                throw new FormatException("TooManyParts");
            decimal hours;
            decimal minutes = 0;
            if (!decimal.TryParse(parts[0], out hours) || (parts.Length == 2 && !decimal.TryParse(parts[1], out minutes)))
                throw new FormatException("EntryNotNumeric");
            decimal result = Math.Abs(hours) * 60 + minutes;
            return parts[0].StartsWith("-") ? -result : result;
        }
    }
}
