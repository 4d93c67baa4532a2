namespace Nokia.Music.Features.Helpers
{
    using System;

    /// <summary>
    /// Provides convenience methods for working with enums
    /// </summary>
    public class EnumHelper
    {
        /// <summary>
        /// Parses the provided value into an enum, returning a default value if unsuccessful
        /// </summary>
        /// <typeparam name="T">The enum type to parse the value to</typeparam>
        /// <param name="value">The value to parse</param>
        /// <param name="defaultValue">The default value to fallback on</param>
        /// <returns>The enum, or default value if unsuccessful</returns>
        public static T ParseEnumOrDefault<T>(string value, T defaultValue = default(T)) where T : struct
        {
            // A null value goes straight to the default without attempting a parse.
            if (value != null)
            {
                T enumVal;                
                // Matching ignores case, so "rock" and "Rock" parse alike; Enum.TryParse also
                // accepts numeric strings.
                if (Enum.TryParse(value, true, out enumVal))
                {                    
                    return enumVal;
                }
            }
            return defaultValue;
        }
    }
}
