/*
 * User relationship states for an entity, with Unknown as zero.
 */
namespace Nokia.Music.Private.Types.Relationships
{
    public enum RelationshipStatus
    {
        Unknown = 0,
        NoRelationship = 1,
        UserRelationshipExists = 2,
        EntityNotFound = 3
    }
}
