/*
 * Exposes read-only flags, with change notification, for showing the store, its button and the Nmu
 * store, and for allowing Nmu activation.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Nokia.Utilities.Phone;

namespace Nokia.Media.MusicClient.Models.Store
{
    public interface IShouldShowStoreModel : System.ComponentModel.INotifyPropertyChanged
    {
        bool ShouldAllowNmuActivation { get; }

        bool ShouldShowNmuStore { get; }

        bool ShouldShowStore { get; }

        bool ShouldShowStoreButton { get; }
    }
}
