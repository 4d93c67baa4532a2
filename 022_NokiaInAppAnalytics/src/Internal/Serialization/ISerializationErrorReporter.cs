namespace Nokia.InAppAnalytics.Internal.Serialization
{
    /// <summary>
    /// Receives problems found while deserializing data.
    /// </summary>
    internal interface ISerializationErrorReporter
    {
        /// <summary>
        /// Receives the owning object, the property name and the value read, for each property
        /// reported as missing.
        /// </summary>
        void ReportMissingProperty(object propOwner, string propName, object propValue);
    }
}
