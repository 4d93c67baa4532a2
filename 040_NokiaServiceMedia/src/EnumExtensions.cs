namespace Nokia.Service.Media
{
    using System;

    /// <summary>
    /// Enum helpers.
    /// </summary>
    internal static class EnumExtensions
    {
        /// <summary>
        /// Parses an enum member by name, ignoring case; an unknown name throws ArgumentException.
        /// </summary>
        public static T Parse<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }
    }
}
