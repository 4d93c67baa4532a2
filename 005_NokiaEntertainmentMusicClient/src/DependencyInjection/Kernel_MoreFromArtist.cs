/*
 * Creates the shared MoreFromArtistModel the first time it is asked for. The dispatcher goes to
 * its constructor and the music client is set afterwards.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.MoreFromArtist;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_MoreFromArtist
    {
        private static IMoreFromArtist _MoreFromArtist;

        internal static IMoreFromArtist Get()
        {
            if (_MoreFromArtist != null)
            {
                return _MoreFromArtist;
            }

            // The dispatcher is resolved before the field is set, while MusicClient is resolved
            // after. Only the MusicClient lookup can find this instance already cached if it comes
            // back here.
            var newMoreFromArtist = new MoreFromArtistModel(Kernel_Dispatcher.Get());

            _MoreFromArtist = newMoreFromArtist;
            
            newMoreFromArtist.MusicClient = Kernel_MusicClient.Get();


            return _MoreFromArtist;
        }
        
        internal static void Clear()
        {
            _MoreFromArtist = null;
        }

        internal static void Rebind(IMoreFromArtist value)
        {
            _MoreFromArtist = value;
        }


    }
}
