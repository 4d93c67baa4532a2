namespace Nokia.Music.Types
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Converts a Mix to and from Json
    /// </summary>
    public sealed class MixJsonConverter : JsonConverter
    {
        /// <summary>
        /// Writes a mix object to json
        /// </summary>
        /// <param name="writer">JSON writer being used</param>
        /// <param name="value">Mix to write</param>
        /// <param name="serializer">JSON serializer</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            ((Mix)value).ToJToken(false).WriteTo(writer);
        }

        /// <summary>
        /// Reads a mix from Json
        /// </summary>
        /// <param name="reader">JSON reader being used</param>
        /// <param name="objectType">Type of object expected</param>
        /// <param name="existingValue">Existing value being read</param>
        /// <param name="serializer">JSON serializer</param>
        /// <returns>Mix object</returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // No settings are passed, so the mix is built without client settings.
            return Mix.FromJTokenPrivate(JToken.Load(reader), null);
        }

        /// <summary>
        /// Whether this converter can convert the specified object Type
        /// </summary>
        /// <param name="objectType">Type of object</param>
        /// <returns>true if Type is Mix</returns>
        public override bool CanConvert(Type objectType)
        {
            // Only the exact Mix type matches; derived types are not handled by this converter.
            return objectType == typeof(Mix);
        }
    }
}
