using System.Linq;
using System.Text.RegularExpressions;
using Nokia.Noa.Sdk.Localization;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// Field checks of the sign-in screens. Each check answers the literal "Success" when the text
    /// is valid and otherwise a message saying what is wrong.
    /// </summary>
    internal class ValidationUtils
    {
        internal const string Success = "Success";
        internal const int MinimumPasswordLength = 6;
        internal const int MinimumMobileDigits = 5;
        internal const int MaximumMobileDigits = 15;

        private static readonly Regex EmailPattern =
            new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]{2,}$", RegexOptions.CultureInvariant);

        internal string ValidateText(string text, TextType type)
        {
            switch (type)
            {
                case TextType.Email:
                    if (string.IsNullOrEmpty(text) || !EmailPattern.IsMatch(text.Trim()))
                    {
                        return "Invalid e-mail address";
                    }
                    return Success;

                case TextType.Password:
                    return ValidatePassword(text);
            }
            return Success;
        }

        /// <summary>A password has at least six characters and no white space.</summary>
        internal string ValidatePassword(string password)
        {
            if (string.IsNullOrEmpty(password) || password.Length < MinimumPasswordLength)
            {
                return "Password too short";
            }
            if (password.Any(char.IsWhiteSpace))
            {
                return "Password must not contain spaces";
            }
            return Success;
        }

        /// <summary>A mobile number is digits (an optional leading +, spaces and dashes allowed).</summary>
        internal string ValidateMobile(string mobile)
        {
            if (string.IsNullOrEmpty(mobile))
            {
                return "Invalid mobile number";
            }
            string trimmed = mobile.Trim();
            if (trimmed.StartsWith("+"))
            {
                trimmed = trimmed.Substring(1);
            }
            if (trimmed.Any(c => !char.IsDigit(c) && c != ' ' && c != '-'))
            {
                return "Invalid mobile number";
            }
            int digits = trimmed.Count(char.IsDigit);
            if (digits < MinimumMobileDigits || digits > MaximumMobileDigits)
            {
                return "Invalid mobile number";
            }
            return Success;
        }
    }
}
