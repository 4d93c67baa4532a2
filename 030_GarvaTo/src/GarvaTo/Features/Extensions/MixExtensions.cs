/*
 * Converts mixes to playables, picks an identifier for a mix and detects mixes with a
 * PersonalisedMix seed.
 */
using GarvaTo.Features.Playables;
using Nokia.Music.Types;
using System.Linq;

namespace GarvaTo.Features.Extensions;

public static class MixExtensions
{
    public static IPlayable ToPlayable(this Mix mix)
    {
        // The streaming flag is the inverse of IsOffline.
        return new RadioPlayable(mix.Name, mix.Seeds, !mix.IsOffline, mix.IsOffline, mix.Thumb50Uri, mix.Thumb100Uri, mix.Thumb200Uri, mix.Thumb320Uri, mix.Thumb640Uri, mix.ShareId, mix.Description, mix.IsPreReleaseContent);
    }

    /// <summary>
    /// A non-empty Id wins outright; otherwise the seeds as JSON are used, and ShareId only when
    /// there are no seeds.
    /// </summary>
    public static string GetServiceId(this Mix mix)
    {
        var serviceId = mix.Id;

        if (string.IsNullOrEmpty(serviceId) && mix.Seeds != null)
        {
            serviceId = mix.Seeds.AsJson();
        }
        else if (string.IsNullOrEmpty(serviceId))
        {
            serviceId = mix.ShareId;
        }

        return serviceId;
    }

    public static bool IsPlayMe(this Mix mix)
    {
        if (mix != null && mix.Seeds != null)
        {
            var seed = mix.Seeds.FirstOrDefault(x => x.Type == SeedType.PersonalisedMix);
            return seed != null;
        }

        return false;
    }
}
