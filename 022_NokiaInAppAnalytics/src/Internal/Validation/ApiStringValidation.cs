using System;
using System.Text.RegularExpressions;
using Nokia.InAppAnalytics.Internal.Logging;

namespace Nokia.InAppAnalytics.Internal.Validation
{
    /// <summary>
    /// Defines a set of string format restrictions, which must not be violated by a parameter value of an Analytics API call.
    /// </summary>
    internal class ApiStringFormatRestrictions
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="restrictedPattern">A pattern, which must be adhered to by the value in question</param>
        /// <param name="replacement">A replacement character, which is used to replace every character in violation</param>
        public ApiStringFormatRestrictions(string restrictedPattern, Char replacement)
        {
            // Empty as well as null is rejected, both reported as ArgumentNullException.
            if (string.IsNullOrEmpty(restrictedPattern))
            {
                throw new ArgumentNullException("restrictedPattern");
            }

            this.NegationPattern = restrictedPattern;
            this.ReplacementChar = replacement;
        }

        /// <summary>
        /// &lt;regexp character class&gt;+ matching the legal values of the alphanumeric parameter of the
        /// Analytics_Initialization and Analytics_Instantiation APIs (note: it's the negation).
        /// </summary>
        public string NegationPattern { get; private set; }

        /// <summary>
        /// &lt;The replacement character&gt; to replace mismatches with
        /// </summary>
        public char ReplacementChar { get; private set; }

        public static ApiStringFormatRestrictions OwaspFormatter
        {
            get
            {
                // Inside the character class "-._" forms a range from '-' to '_', so many
                // punctuation characters fall inside the allowed set.
                return new ApiStringFormatRestrictions(@"[^\p{L}\p{N}\p{Zs}-._+=/]", '/');
            }
        }

    }

    internal class ApiStringValidation
    {
        /// <summary>
        /// Validates any kind of string parameter for an Analytics API call.
        /// </summary>
        /// <param name="objectToValidate">[in,out] string: Object to be validated.</param>
        /// <param name="requiredValue">[in] Specifies whether the string is required, i.e. may <c>objectToValidate</c> be empty/null?</param>
        /// <param name="maxLength">[in] Maximum length in characters of the string</param>
        /// <param name="forceTruncation">[in,optional, default = false] Specifies whether a string is allowed for truncation if it exceeds the length given by <c>maxLength</c></param>
        /// <param name="formatRestrictions">[in, optional, default = null] will perform a format validation against this property</param>
        /// <exception cref="ArgumentException">
        /// If a string was missing or exceeded its length and truncation was <c>false</c>.
        /// If a string parameter was flagged as <c>required</c>, but was neither set, nor full with default values.
        /// </exception>
        public static void Validate(ref string objectToValidate, bool requiredValue, int maxLength, bool forceTruncation = false, ApiStringFormatRestrictions formatRestrictions = null)
        {
            LoggingManager.InfoEntry(LogCategory.Validation, "String: {0} - Required: {1} - MaxLength : {2}", objectToValidate, requiredValue, maxLength);

            // Check if object is empty
            if (string.IsNullOrEmpty(objectToValidate))
            {
                if (requiredValue)
                {
                    throw new ArgumentException("Value is missing on mandatory value", "objectToValidate");
                }

                LoggingManager.InfoExit(LogCategory.Validation, "");
                return;
            }

            // Check if length is exceeded
            if (objectToValidate.Length > maxLength)
            {
                if (!forceTruncation)
                {
                    throw new ArgumentException("Value is too long and no trim option supplied", "objectToValidate");
                }

                // Truncate
                objectToValidate = objectToValidate.Substring(0, maxLength);
            }

            // Core OWASP procedure 
            if (formatRestrictions != null)
            {
                // IgnoreCase has no effect on a class made only of Unicode categories and literal
                // symbols.
                MatchCollection mc = Regex.Matches(objectToValidate, formatRestrictions.NegationPattern, RegexOptions.IgnoreCase);

                foreach (Match m in mc)
                {
                    // Replace swaps every occurrence of the matched text, so repeated characters
                    // are replaced on the first match and later matches find nothing left.
                    objectToValidate = objectToValidate.Replace(m.Value, formatRestrictions.ReplacementChar.ToString());
                }
            }
            
            LoggingManager.InfoExit(LogCategory.Validation, "");
        }
    }
}
