/*
 * Offers a single surface over preview playback. It matches the background model's calls and the
 * shared state, and adds a write-only media element and a sign-in requirement flag.
 */
using Nokia.Media.MusicClient.Models.Media;
using Nokia.Media.MusicClient.ViewModels.Store;
using Nokia.Service.Media.Types.Store;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Preview
{
	public interface IPreviewModelFacade
	{
		StoreProductDrilldownEntry ActiveEntry { get; }
		bool IsCollectionPlaying { get; }
		bool IsPreviewEnabled { get; }
		IMediaElement MediaElement { set; }
		bool RequiresSignin { get; }
		void NavigatedFrom();
		void NavigatedTo();

		/// <summary>
		/// Playing one clip also takes the parent product type and the album entries around that
		/// clip.
		/// </summary>
		void PlayClip(StoreProductDrilldownEntry entryToPlay, ProductType parentProductType, IList<StoreProductDrilldownEntry> albumEntries);
		void PlayClips(IList<StoreProductDrilldownEntry> storeProducts, ProductType parentProductType);
		void Stop();

		void UpdateProductStatus(IList<StoreProductDrilldownEntry> storeProducts, ProductType parentProductType);
	}
}
