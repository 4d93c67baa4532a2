namespace GarvaTo.Features.Helpers
{
    using System;
    using System.Linq;
    using GarvaTo.Features.Utilities.Logging;
    using Newtonsoft.Json;

    /// <summary>
    /// Serialisation helper.
    /// </summary>
    public static class SerialisationHelper
    {
        /// <summary>
        /// Serialise the object in question into a string based for saving and restoring.
        /// </summary>
        /// <param name="obj">Object to serialise.</param>
        /// <returns>Serialised output.</returns>
        public static string SerialiseToString(object obj)
        {
            // Ignoring reference loops drops back-references instead of throwing. Null members are
            // omitted, so they come back as the type's defaults when restored.
            return JsonConvert.SerializeObject(obj, Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, NullValueHandling = NullValueHandling.Ignore});
        }

        /// <summary>
        /// Deserialise an object from a string.
        /// </summary>
        /// <param name="input">Serialised input.</param>
        /// <typeparam name="T">The type of the object to deserialise.</typeparam>
        /// <returns>The deserialised object.</returns>
        public static T DeserialiseFromString<T>(string input)
        {
            try
            {
                // Null or empty input yields default(T) from Json.NET rather than an exception.
                return JsonConvert.DeserializeObject<T>(input);
            }
            catch (Exception ex)
            {
                // Malformed JSON is logged and swallowed. Callers get default(T), which is null
                // for reference types and zero for value types, and cannot tell this apart from an
                // empty input.
                Logger.Error("SerialisationHelper", "Could not deserialise object from json: {0}", ex.ToString());
            }

            return default(T);
        }
    }
}
