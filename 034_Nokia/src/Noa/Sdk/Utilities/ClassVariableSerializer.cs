using Nokia.Noa.Sdk.Interface.Private;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// Stores small data-contract objects as text: the object's data members as JSON, and back
    /// (a text that does not read gives null).
    /// </summary>
    internal static class ClassVariableSerializer
    {
        internal static string SerializeClassVariables<T>(this T item) where T : class
        {
            return new NoaSerializable().Serializer(item);
        }

        internal static T DeSerializeClassVariables<T>(this string text) where T : class
        {
            return string.IsNullOrEmpty(text) ? null : new NoaSerializable().Deserializer<T>(text);
        }
    }
}
