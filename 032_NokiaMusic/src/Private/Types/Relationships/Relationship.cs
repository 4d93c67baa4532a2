using System;
using System.Collections.Generic;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Types;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Relationships
{
    /// <summary>
    /// A relationship between a user and an entity
    /// </summary>
    public class Relationship
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Relationship"/> class.
        /// </summary>
        public Relationship()
        {
            Relations = new List<RelationBase>();
        }

        /// <summary>
        /// gets or sets the territory
        /// </summary>
        public string Territory { get; set; }

        /// <summary>
        /// gets or sets the entity
        /// </summary>
        public MusicItem Entity { get; set; }

        /// <summary>
        /// the relationships with this entity
        /// </summary>
        public List<RelationBase> Relations { get; set; }

        /// <summary>
        /// Any parse failure is logged along with the raw JSON, and null is returned instead of
        /// throwing, so callers must handle a null relationship.
        /// </summary>
        internal static Relationship FromJToken(JToken token, IMusicClientSettings settings)
        {
            try
            {
                return ParseJson(token, settings);
            }
            catch (Exception ex)
            {
                DebugLogger.Instance.WriteLog("Exception when parsing Relationship: {0}", ex.Message);
                DebugLogger.Instance.WriteVerboseInfo("Raw JSON: {0}", token.ToString(Formatting.Indented));
                return null;
            }
        }

        private static Relationship ParseJson(JToken token, IMusicClientSettings settings)
        {
            Relationship rel = new Relationship();
            rel.Territory = token.Value<string>("territory");

            // An absent or empty subject leaves Entity null.
            JToken subjectEntityJson = token.Value<JToken>("subject");
            if (subjectEntityJson != null && subjectEntityJson.HasValues)
            {
                string entityType = subjectEntityJson.Value<string>("type");
                switch (entityType)
                {
                    case "musicartist":
                        rel.Entity = Artist.FromJTokenPrivate(subjectEntityJson, settings);
                        break;

                    // Subjects of an unrecognised type are still tried as artists; if that fails,
                    // Entity is null.
                    default:
                        rel.Entity = TryParseUnknownEntity(subjectEntityJson, settings);
                        break;
                }
            }

            // parse the relationship types
            JObject relationTypes = token.Value<JObject>("relationtypes");
            if (relationTypes != null)
            {
                // Only the "favourite" and "unfavourite" keys add relations; any other key is
                // skipped silently.
                foreach (KeyValuePair<string, JToken> relationType in relationTypes)
                {
                    switch (relationType.Key)
                    {
                        case "favourite":
                            rel.Relations.Add(FavouriteRelation.FromJToken(relationType.Value));
                            break;

                        case "unfavourite":
                            rel.Relations.Add(UnfavouriteRelation.FromJToken(relationType.Value));
                            break;
                    }
                }
            }
            
            return rel;
        }

        /// <summary>
        /// Returns null instead of throwing, so an entity that is not an artist does not fail the
        /// whole relationship.
        /// </summary>
        private static MusicItem TryParseUnknownEntity(JToken entity, IMusicClientSettings settings)
        {
            // this is a special case circumventing the normal item parsing
            // because when parsing an unkown item, i.e. one we do not know if it is an artist
            // for example a favourite of an user their own playlist, the Artist parsing fails, because 
            // a playlist is not an artist. simply trying to parse the known type first was insufficient,
            // because we would then receive a NRE somewhere in the downloadmetadataresponse 
            // we got back with zero info about the source.

            try
            {
                return Artist.FromJTokenPrivate(entity, settings);
            }
            catch (Exception ex)
            {
                DebugLogger.Instance.WriteLog("Exception when parsing unknown entity as musicartist: {0}", ex.Message);
                return null;
            }
        }
    }
}
