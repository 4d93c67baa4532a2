using System.ComponentModel;

namespace Nokia.Media.MusicClient.Models.Gigs
{
    /// <summary>
    /// Raises property change notifications so bindings can react when the gig feature is switched
    /// on or off.
    /// </summary>
    public interface IGigsEnabledModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a value indicating whether this feature is enabled for use.
        /// </summary>
        bool GigsEnabled { get; }
    }
}
