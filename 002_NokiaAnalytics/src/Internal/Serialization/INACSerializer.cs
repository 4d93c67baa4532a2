/*
 * Serialization contracts. A serializer converts objects to strings or raw bytes and back, and
 * reports unmapped properties through a settable error reporter.
 */
using System;

namespace Nokia.Analytics.Internal.Serialization
{
    interface ISerializationErrorReporter
    {
        void ReportMissingProperty(object propOwner, string propName, object propValue);
    }

    interface INACSerializer
    {
        #region properties
        ISerializationErrorReporter ErrorReporter { get; set; }
        #endregion

        #region methods
        string Serialize(object objectToSerialize);
        byte[] SerializeRaw(object objectToSerialize);

        object Deserialize(string objectData, Type objectType);
        object Deserialize(byte[] objectData, Type objectType);
        /// <summary>
        /// Fills an existing object passed as the target instead of taking a type.
        /// </summary>
        object Deserialize(byte[] objectData, object objectSink);
        
        #endregion
    }
}
