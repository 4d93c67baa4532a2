/*
 * Groups an artist's biography text with the link text and commands for the artist's Wikipedia
 * page and its licence.
 */
using GarvaTo.Commands;

namespace GarvaTo.ViewModels.ArtistDetails
{
    public struct ArtistBio
    {
        public string Biography { get; set; }
        public IMusicCommand WikipediaLinkCommand { get; set; }
        public IMusicCommand WikipediaLicenseLinkCommand { get; set; }
        public string WikipediaLinkText { get; set; }
    }
}
