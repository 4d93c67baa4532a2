using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;

namespace Nokia.Music.Private.Types.Relationships
{
    /// <summary>
    /// A relationship between a user and an entity
    /// </summary>
    public abstract class RelationBase
    {
        /// <summary>
        /// gets the type of the relationship
        /// </summary>
        public abstract RelationshipTypes Type { get; }

        public System.DateTime? Timestamp { get; set; }

        /// <summary>
        /// Shared parsing step for subclasses: creates the relation and fills Timestamp, which
        /// stays null when "timestamp" is absent.
        /// </summary>
        protected static T FromJToken<T>(JToken token) where T : RelationBase, new()
        {
            T relation = new T();
            relation.Timestamp = token.Value<System.DateTime?>("timestamp");
            return relation;
        }
    }
}
