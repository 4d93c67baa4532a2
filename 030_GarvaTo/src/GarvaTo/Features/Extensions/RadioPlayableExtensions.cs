/*
 * Turns a radio playable back into a mix, with IsOffline as the inverse of IsStreaming and Data
 * becoming the seeds.
 */
using GarvaTo.Features.Playables;
using Nokia.Music.Types;

namespace GarvaTo.Features.Extensions;

public static class RadioPlayableExtensions
{
    public static Mix ToMix(this RadioPlayable radioPlayable)
    {
        // Description and Id are left unset, so a mix that went through ToPlayable and back loses
        // its description.
        return new Mix
            {
                IsOffline = !radioPlayable.IsStreaming,
                Name = radioPlayable.Name,
                Seeds = radioPlayable.Data,
                Thumb50Uri = radioPlayable.Thumb50Uri,
                Thumb100Uri = radioPlayable.Thumb100Uri,
                Thumb200Uri = radioPlayable.Thumb200Uri,
                Thumb320Uri = radioPlayable.Thumb320Uri,
                Thumb640Uri = radioPlayable.Thumb640Uri,
                ShareId = radioPlayable.ShareId,
                IsPreReleaseContent = radioPlayable.PreRelease
            };
    }

    /// <summary>
    /// Gives the same mix, but with Name cleared.
    /// </summary>
    public static Mix ToMixAnalytics(this RadioPlayable radioPlayable)
    {
        Mix mix = radioPlayable.ToMix();
        mix.Name = null;
        return mix;
    }
}
