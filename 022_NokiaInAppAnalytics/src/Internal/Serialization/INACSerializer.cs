/*
 * Contract for a serializer that turns objects into strings or raw bytes and back, with problems
 * reported through ErrorReporter.
 */
using System;

namespace Nokia.InAppAnalytics.Internal.Serialization
{
    /// <summary>
    /// Serializes objects to and from their stored form.
    /// </summary>
    internal interface INACSerializer
    {
        ISerializationErrorReporter ErrorReporter { get; set; }

        string Serialize(object objectToSerialize);
        byte[] SerializeRaw(object objectToSerialize);
        object Deserialize(string objectData, Type objectType);
        object Deserialize(byte[] objectData, Type objectType);
        /// <summary>
        /// Takes an existing target object instead of a Type.
        /// </summary>
        object Deserialize(byte[] objectData, object objectSink);
    }
}
