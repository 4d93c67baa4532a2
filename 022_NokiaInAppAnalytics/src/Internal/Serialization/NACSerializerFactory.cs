/*
 * Hands out serializers behind the INACSerializer interface through static properties: two JSON
 * implementations and one binary implementation.
 */
using Nokia.InAppAnalytics.Internal.Serialization.Binary;
using Nokia.InAppAnalytics.Internal.Serialization.Binary.Implementation;
using Nokia.InAppAnalytics.Internal.Serialization.Json;
using Nokia.InAppAnalytics.Internal.Serialization.Json.Implementation;

namespace Nokia.InAppAnalytics.Internal.Serialization
{
    internal class NACSerializerFactory
    {
        /// <summary>
        /// Each getter builds a new instance on every read rather than returning a cached one.
        /// </summary>
        public static INACSerializer JsonSerializerMicrosoft
        {
            get { return new JsonSerializerMicrosoft(); }
        }

        public static INACSerializer JsonSerializer
        {
            get { return new JsonSerializer(); }
        }

        public static INACSerializer BinarySerializer
        {
            get { return new BinarySerializer(); }
        }
    }
}
