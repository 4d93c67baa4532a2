/*
 * Like, unlike, dislike and undislike calls, plus setup from IInitialisable.
 */
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.Scrobbling
{
    public interface IScrobbler : IInitialisable
    {
        void Like();

        void Unlike();

        void Dislike();

        void Undislike();
    }
}
