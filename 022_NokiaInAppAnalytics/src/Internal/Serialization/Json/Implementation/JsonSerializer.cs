using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Nokia.InAppAnalytics.Internal.Serialization.Json.Implementation
{
    /// <summary>
    /// JSON form of the data contracts, as sent to the backend: members named by their
    /// DataMember names, a member with EmitDefaultValue false left out while it holds its default
    /// (its DefaultValue attribute's value where it has one), dictionaries written as objects.
    /// </summary>
    internal class JsonSerializer : INACSerializer
    {
        private static readonly JsonSerializerSettings TheSettings = new JsonSerializerSettings
        {
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public ISerializationErrorReporter ErrorReporter { get; set; }

        public string Serialize(object objectToSerialize)
        {
            return JsonConvert.SerializeObject(objectToSerialize, Formatting.None, TheSettings);
        }

        public byte[] SerializeRaw(object objectToSerialize)
        {
            return Encoding.UTF8.GetBytes(Serialize(objectToSerialize));
        }

        public virtual object Deserialize(string objectData, Type objectType)
        {
            return JsonConvert.DeserializeObject(objectData, objectType, TheSettings);
        }

        public object Deserialize(byte[] objectData, Type objectType)
        {
            return Deserialize(Encoding.UTF8.GetString(objectData), objectType);
        }

        public object Deserialize(byte[] objectData, object objectSink)
        {
            JsonConvert.PopulateObject(Encoding.UTF8.GetString(objectData), objectSink, TheSettings);
            return objectSink;
        }
    }
}
