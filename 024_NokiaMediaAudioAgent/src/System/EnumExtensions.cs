namespace System
{
    /// <summary>
    /// Enum helpers the phone's .NET profile lacked (Enum.GetValues is missing there).
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// All values an enum declares, in order of value.
        /// </summary>
        public static T[] GetValues<T>()
        {
            return (T[])Enum.GetValues(typeof(T));
        }

        /// <summary>
        /// The enum value named by the value's text (any letter case); throws for a name the enum lacks.
        /// </summary>
        public static T Parse<T>(object value)
        {
            return (T)Enum.Parse(typeof(T), value.ToString(), true);
        }
    }
}
