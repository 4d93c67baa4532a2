/*
 * Represents an unfavourite relation, parsed like FavouriteRelation except that IsAutoFavourite
 * comes from the "autofavourite" key rather than "auto".
 */
using System;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Relationships
{
    /// <summary>
    /// An unfavourite relation
    /// </summary>
    public class UnfavouriteRelation : RelationBase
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
                return RelationshipTypes.Unfavourite;
            }
        }

        internal static UnfavouriteRelation FromJToken(JToken token)
        {
            UnfavouriteRelation relation = FromJToken<UnfavouriteRelation>(token);
            // Runs after the base parse fills Timestamp; an absent "autofavourite" key leaves the
            // flag false.
            relation.IsAutoFavourite = token.Value<bool>("autofavourite");
            return relation;
        }
    }
}
