/*
 * Defines preview playback of store clips. IPreviewModel holds the shared part: the active entry,
 * collection and enabled flags, change notification and Stop. The foreground variant plays through
 * a media element set by the caller. The background variant adds navigation hooks and also takes
 * the parent product type and album entries.
 */
using Nokia.Media.MusicClient.Models.Media;
using Nokia.Media.MusicClient.ViewModels.Store;
using Nokia.Service.Media.Types.Store;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Preview
{
    public interface IForegroundPreviewModel : IPreviewModel
    {
        /// <summary>
        /// This property is write-only, so the caller hands the element in.
        /// </summary>
        IMediaElement MediaElement { set; }

        void PlayClip(StoreProductDrilldownEntry product);

        void PlayClips(IList<StoreProductDrilldownEntry> storeProducts);
    }

    public interface IBackgroundPreviewModel : IPreviewModel
    {
        void NavigatedFrom();

        void NavigatedTo();

        void PlayClip(StoreProductDrilldownEntry entryToPlay, ProductType parentProductType, IList<StoreProductDrilldownEntry> albumEntries);

        void PlayClips(IList<StoreProductDrilldownEntry> storeProducts, ProductType parentProductType);

        void UpdateProductStatus(IList<StoreProductDrilldownEntry> storeProducts, ProductType parentProductType);
    }

    public interface IPreviewModel : System.ComponentModel.INotifyPropertyChanged
    {
        StoreProductDrilldownEntry ActiveEntry { get; }
        bool IsCollectionPlaying { get; }
        bool IsPreviewEnabled { get; }
        void Stop();
    }
}
