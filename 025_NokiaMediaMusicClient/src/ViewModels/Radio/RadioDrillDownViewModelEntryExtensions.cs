/*
 * Finds the radio station entry whose parent mix matches a given mix while ignoring that mix's
 * offline flag, returning null when nothing matches.
 */
using System.Collections.Generic;
using Nokia.Music.Features.Extensions;
using System.Linq;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.ViewModels.Radio
{
    public static class RadioDrillDownViewModelEntryExtensions
    {
        public static RadioStationViewModelEntryDecorator FindMatchingEntry(
            this IEnumerable<RadioStationViewModelEntryDecorator> source, Mix mix)
        {
            // The flag is cleared on the result of Clone rather than on the argument before the
            // comparison with PrivateEquals.
            if (mix.IsOffline)
            {
                mix = mix.Clone();
                mix.IsOffline = false;
            }

            return source.AnySafe()
                ? source.FirstOrDefault(
                    x => x != null && x.Parent.IsntNullAndMatches(p => p.PrivateEquals(mix)))
                : null;
        }
    }
}
