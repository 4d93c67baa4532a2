/*
 * Builds and recognises three kinds of mix group: featured, recommended and header groups.
 */
using GarvaTo.Strings;
using Nokia.Music.Types;

namespace GarvaTo.Features.Extensions;

public static class MixGroupExtensions
{
    private const string FeaturedMixGroupId = "featuredMixGroup";
    private const string RecommendedMixGroupId = "recommendedMixGroup";

    public static MixGroup FeaturedMixGroup()
    {
        return new MixGroup(FeaturedMixGroupId, Translation.C_MixesFeaturedView);
    }

    public static MixGroup RecommendedMixGroup()
    {
        return new MixGroup(RecommendedMixGroupId, Translation.C_MixesPickedGroupName);
    }

    public static MixGroup HeaderMixGroup(string header)
    {
        return new MixGroup(string.Empty, header);
    }

    /// <summary>
    /// Both the translated name and the id must match, so a group with the featured id but another
    /// name is not featured.
    /// </summary>
    public static bool IsFeatured(this MixGroup mixGroup)
    {
        return mixGroup.Name == Translation.C_MixesFeaturedView
               && mixGroup.Id == FeaturedMixGroupId;
    }

    public static bool IsRecommended(this MixGroup mixGroup)
    {
        return mixGroup.Id == RecommendedMixGroupId;
    }

    /// <summary>
    /// Any group with a null or empty id, such as those from HeaderMixGroup, counts as a header.
    /// </summary>
    public static bool IsHeader(this MixGroup mixGroup)
    {
        return string.IsNullOrEmpty(mixGroup.Id);
    }
}
