/*
 * Builds the app's special mix groups (featured, recommended and header) and recognises them by
 * their fixed ids. A featured group must match on both id and translated name, a recommended group
 * on id alone, and a header is any group whose id is null or empty.
 */
using Nokia.Music.Strings;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Extensions
{
    public static class MixGroupExtensions
    {
        private const string FeaturedMixGroupId = "featuredMixGroup";

        public static MixGroup FeaturedMixGroup()
        {
            return new MixGroup(FeaturedMixGroupId, Translation.C_MixesFeaturedView);
        }

        private const string RecommendedMixGroupId = "recommendedMixGroup";

        public static MixGroup RecommendedMixGroup()
        {
            return new MixGroup(RecommendedMixGroupId, Translation.C_MixesPickedGroupName);
        }

        /// <summary>
        /// A mix group header for my collection page
        /// </summary>
        public static MixGroup HeaderMixGroup(string header)
        {
            // IsHeader looks for this empty id, so any other group whose id is null or empty also
            // counts as a header.
            return new MixGroup(string.Empty, header);
        }

        public static bool IsFeatured(this MixGroup mixGroup)
        {
            return mixGroup.Name == Translation.C_MixesFeaturedView && mixGroup.Id == FeaturedMixGroupId;
        }

        public static bool IsRecommended(this MixGroup mixGroup)
        {
            return mixGroup.Id == RecommendedMixGroupId;
        }

        public static bool IsHeader(this MixGroup mixGroup)
        {
            return string.IsNullOrEmpty(mixGroup.Id);
        }
    }
}
