using System.IO;
using Nokia.InAppAnalytics.Internal.Serialization;

namespace Nokia.InAppAnalytics.Internal.Serialization.Binary.Interfaces
{
    /// <summary>
    /// A helpful API that reads binary data and creates a strongly typed C# object or not...
    /// </summary>
    internal interface IBinarySerializationSupport
    {
        ISerializationErrorReporter ErrorReporter { get; set; }

        byte[] Serialize(object dataObject);
        object Deserialize(byte[] dataObject, System.Type objectType);
        /// <summary>
        /// The reader overloads take an explicit data length, unlike the byte array overload, whose
        /// length is the array's own. The last overload takes a root object instead of a Type.
        /// </summary>
        object Deserialize(BinaryReader bReader, System.Type objectType, long dataLength);
        object Deserialize(BinaryReader bReader, object objectRoot, long dataLength);
    }
}
