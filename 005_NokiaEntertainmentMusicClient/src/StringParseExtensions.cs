namespace Nokia.Entertainment.Music.Client
{
    /// <summary>
    /// Enum parsing from the enum member's name held in a string ("NotFound".Parse&lt;HttpStatusCodeExtended&gt;()).
    /// </summary>
    internal static class StringParseExtensions
    {
        /// <summary>
        /// The member of T with this name (case-insensitive); throws when T has none.
        /// </summary>
        public static T Parse<T>(this string value) where T : struct
        {
            return (T)System.Enum.Parse(typeof(T), value, true);
        }
    }
}
