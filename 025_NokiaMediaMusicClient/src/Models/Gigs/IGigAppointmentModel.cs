/*
 * Contract for saving a gig, given as the private-types Gig object.
 */
using Nokia.Music.Private.Types.Gigs;

namespace Nokia.Media.MusicClient.Models.Gigs
{
    public interface IGigAppointmentModel
    {
        void SaveGig(Nokia.Music.Private.Types.Gigs.Gig gig);
    }
}
