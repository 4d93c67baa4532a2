/*
 * Represents a favourite relation. The shared timestamp comes from RelationBase.FromJToken, and
 * the "auto" key sets IsAutoFavourite, which reads false when that key is absent.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Relationships
{
    /// <summary>
    /// A Favourite relation
    /// </summary>
    public class FavouriteRelation : RelationBase
    {
        public bool IsAutoFavourite
        {
            get;
            set;
        }

        /// <summary>
        /// gets the type of the relationship
        /// </summary>
        public override RelationshipTypes Type
        {
            get
            {
                return RelationshipTypes.Favourite;
            }
        }

        internal static FavouriteRelation FromJToken(JToken token)
        {
            FavouriteRelation relation = FromJToken<FavouriteRelation>(token);
            // Must run after the base parse, which creates the instance this line sets.
            relation.IsAutoFavourite = token.Value<bool>("auto");
            return relation;
        }
    }
}
