/*
 * Street text is valid when null or empty, or up to 100 characters with none of the listed special
 * characters.
 */
using System.Text.RegularExpressions;

namespace Nokia.OPE.OpeUI.General
{
    public class Validators
    {
        private static readonly Regex Line1 = new Regex("^[^<>\\|\\*\\^¨~§!@´£$¤%&{}()\\[\\]=?+《》¡¿\"€¥₹„«»“”\\\\]{0,100}$");

        public static bool ValidateStreet(string line1)
        {
            if (string.IsNullOrEmpty(line1))
            {
                return true;
            }

            return Line1.IsMatch(line1);
        }
    }
}
