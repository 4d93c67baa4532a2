using Nokia.Utilities.Phone.Application;
using Nokia.Music.Types;

namespace Nokia.Media.MusicClient.ViewModels.Radio
{
    /// <summary>
    /// View Model for a Radio item.
    /// </summary>
    public class RadioDrilldownViewModelEntry : RadioStationViewModelEntryDecorator
    {
        /// <summary>
        /// Initializes a new instance of the RadioDrilldownViewModelEntry class.
        /// </summary>
        /// <param name="dispatcher">Application dispatcher service.</param>
        /// <param name="metadata">
        /// Basic information about the result.
        /// </param>
        public RadioDrilldownViewModelEntry(IApplicationDispatcherService dispatcher, Mix metadata)
            : base(dispatcher, metadata)
        {
        }

        /// <summary>
        /// Gets the full size artwork image of a mix.
        /// </summary>
        public string Artwork200x200
        {
            // Parent must have a non-null Thumb200Uri, since ToString is called on it; the address
            // is returned as a string.
            get { return Parent.Thumb200Uri.ToString(); }
        }

        /// <summary>
        /// Gets the name of the mix.
        /// </summary>
        public string Name
        {
            get { return Parent.Name; }
        }

        /// <summary>
        /// Gets whether the mix carries the parental-advisory flag; like the other properties, it
        /// reads Parent on every access and stores nothing.
        /// </summary>
        public bool ParentalAdvisory
        {
            get { return Parent.ParentalAdvisory; }
        }

        /// <summary>
        /// Gets the number of tracks in the mix.
        /// </summary>
        public int TrackCount
        {
            get { return Parent.TrackCount; }
        }
    }
}
