/*
 * Hands out serializers behind the INACSerializer interface, offering two JSON implementations and
 * a binary one; each property read builds a new instance, so callers never share a serializer.
 */
using Nokia.Analytics.Internal.Serialization.Binary.Implementation;
using Nokia.Analytics.Internal.Serialization.Json.Implementation;

namespace Nokia.Analytics.Internal.Serialization
{
    internal class NACSerializerFactory
    {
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
