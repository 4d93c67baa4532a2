/*
 * A settable thumbs flag whose changes are reported through INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace Nokia.Media.MusicClient.ViewModels.Player
{
    public interface IThumbsEnabledModel : INotifyPropertyChanged
    {
        bool ThumbsEnabled { get; set; }
    }
}
