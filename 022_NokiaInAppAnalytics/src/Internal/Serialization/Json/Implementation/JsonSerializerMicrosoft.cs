using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Nokia.InAppAnalytics.Internal.Serialization.Json.Implementation
{
    /// <summary>
    /// Reads data contracts with the platform's DataContractJsonSerializer (used for the
    /// configuration service's answers); writing is the same as JsonSerializer.
    /// </summary>
    internal class JsonSerializerMicrosoft : JsonSerializer
    {
        public override object Deserialize(string objectData, Type objectType)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(objectType,
                new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true });
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(objectData)))
            {
                return serializer.ReadObject(stream);
            }
        }
    }
}
