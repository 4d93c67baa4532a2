using System;

namespace Nokia.Analytics.Internal.Validation
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// Holds a regex of characters that are not allowed and the character that replaces each match.
    /// </summary>
    internal class ApiStringFormatRestrictions
    {
        /// <summary>
        /// Creates a new Restriction object, with a Regex Pattern of what is NOT condisered allowed.
        /// </summary>
        /// <param name="restrictedPattern">The pattern.</param>
        /// <param name="replacement">The replacement.</param>
        /// <exception cref="ArgumentNullException">restrictedPattern</exception>
        public ApiStringFormatRestrictions(string restrictedPattern, char replacement)
        {
            if (string.IsNullOrEmpty(restrictedPattern))
                throw new ArgumentNullException("restrictedPattern");

            NegationPattern = restrictedPattern;
            ReplacementChar = replacement;
        }

        public string NegationPattern { get; private set; }
        public char ReplacementChar { get; private set; }

        /// <summary>
        /// For identifiers: letters, digits, spaces and - . _ + = / are kept, any other character
        /// becomes '/'.
        /// </summary>
        public static ApiStringFormatRestrictions OwaspFormatter
        {
            get { return new ApiStringFormatRestrictions(@"[^\p{L}\p{N}\p{Zs}\-._+=/]", '/'); }
        }
    }

    internal class ApiStringValidation
    {
        /// <summary>
        /// Validates the specified string intended to be used by an API consumer.
        /// </summary>
        /// <param name="objectToValidate">The object to validate (where the string is expected to be null when retuning).</param>
        /// <param name="requiredValue">if set to <c>true</c> [required value].</param>
        /// <param name="maxLength">Length of the max.</param>
        /// <param name="forceTruncation">if set to <c>true</c> [force truncation].</param>
        /// <exception cref="System.ArgumentException">
        /// Value is missing on mandatory value;objectToValidate
        /// or
        /// Value is too long and no trim option supplied;objectToValidate
        /// </exception>
        /// <remarks></remarks>
        public static void Validate(ref string objectToValidate, bool requiredValue, int maxLength, bool forceTruncation = false, ApiStringFormatRestrictions formatRestrictions = null)
        {
            // Null check
            if (string.IsNullOrEmpty(objectToValidate))
            {
                if (requiredValue)
                {
                    throw new ArgumentException("Value is missing on mandatory value", "objectToValidate");
                }

                return;
            }

            // Truncate check
            if (objectToValidate.Length > maxLength)
            {
                if (!forceTruncation)
                {
                    throw new ArgumentException("Value is too long and no trim option supplied", "objectToValidate");
                }
                
                // Truncation happens before replacement, so the result never exceeds maxLength
                // when each match is a single character.
                objectToValidate = objectToValidate.Substring(0, maxLength);
            }

            // in the current format restrictions
            // - illegal characters such as ',', ';' etc are replaced.
            if (formatRestrictions != null)
            {
                var restrictedMatches = Regex.Matches(objectToValidate, formatRestrictions.NegationPattern, RegexOptions.IgnoreCase);

                foreach (Match restrictedRegEx in restrictedMatches)
                {
                    // Each matched text is replaced everywhere in the string, and matching ignores
                    // case.
                    objectToValidate = objectToValidate.Replace(restrictedRegEx.Value, formatRestrictions.ReplacementChar.ToString());
                }
            }
        }
    }
}
