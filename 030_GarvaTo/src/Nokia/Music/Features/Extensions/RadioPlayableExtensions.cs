using Nokia.Music.Features.Playables;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Extensions
{
    /// <summary>
    /// A series of helpful extension methods for the <see cref="RadioPlayable"/> class.
    /// </summary>
    public static class RadioPlayableExtensions
    {
        /// <summary>
        /// Returns the <see cref="Mix"/> respresentation of <paramref name="radioPlayable"/>.
        /// </summary>
        public static Mix ToMix(this RadioPlayable radioPlayable)
        {
            // IsOffline is the inverse of IsStreaming. The playable's Data becomes the mix seeds.
            return new Mix()
            {                
                IsOffline = !radioPlayable.IsStreaming,
                Name = radioPlayable.Name,
                Seeds = radioPlayable.Data,
                Thumb50Uri = radioPlayable.Thumb50Uri,
                Thumb100Uri = radioPlayable.Thumb100Uri,
                Thumb200Uri = radioPlayable.Thumb200Uri,
                Thumb320Uri = radioPlayable.Thumb320Uri,
                Thumb640Uri = radioPlayable.Thumb640Uri,
                ShareId = radioPlayable.ShareId
            };
        }

        /// <summary>
        /// Returns the <see cref="Mix"/> respresentation of <paramref name="radioPlayable"/> that has a null name.
        /// </summary>
        public static Mix ToMixAnalytics(this RadioPlayable radioPlayable)
        {
            // The name is set to null on a fresh Mix from ToMix, so the playable itself is left
            // unchanged.
            var mix = radioPlayable.ToMix();
            mix.Name = null;
            return mix;
        }
        
    }

}
