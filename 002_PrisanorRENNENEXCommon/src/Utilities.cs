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
    }
}
