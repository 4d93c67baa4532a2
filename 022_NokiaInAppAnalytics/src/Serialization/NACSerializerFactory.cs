namespace Nokia.InAppAnalytics.Serialization
{
    /// <summary>
    /// Serializers
    /// </summary>
    internal class NACSerializerFactory
    {
        /// <summary>
        /// Specialized JSON serializer using Microsoft implementation of DataContractJsonSerializer.
        /// This should not be used, being used ONLY for tests right now
        /// </summary>
        public static INACSerializer JsonSerializerMicrosoft { get { return new JsonSerializerMicrosoft(); } }

        /// <summary>
        /// Specialized JSON serializer using SilverLight implementation of DataContractJsonSerializer.
        /// </summary>
        public static INACSerializer JsonSerializer { get { return new JsonSerializer(); } }

        /// <summary>
        /// Specialized binary serializer
        /// </summary>
        public static INACSerializer BinarySerializer { get { return new BinarySerializer(); } }
    }
}
