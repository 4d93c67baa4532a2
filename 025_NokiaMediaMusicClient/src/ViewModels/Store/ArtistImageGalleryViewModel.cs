/*
 * Shows an artist's image URIs and lets the user open one full-screen or save one to the phone's
 * picture library. While the app is deactivated the URI list is written to a serialised file, and
 * RestoreFromTombstoneState reads it back into an empty list; the file is deleted after that read
 * or when the app closes. A save first fetches the image through the image cache pipeline, then
 * copies the cached file into the media library under a cleaned-up name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Utilities.ImageCache;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.ViewModels.Store
{
	public class ArtistImageGalleryViewModel : MusicViewModelBase
	{
		/// <summary>
		/// Serialiser key under which the URI list is stored across tombstoning; the deactivation,
		/// closing and restore handlers all share it.
		/// </summary>
		public const string ArtistImageUriListKey = "ArtistImageUriList.dat";
		IApplicationState _applicationState;
		string _artistName;

		public ArtistImageGalleryViewModel()
		{
			this.ArtistImageList = new OptimisedObservableCollection<Uri>();
			this.SelectImageCommand = new DelegateCommand<Uri>(this.OnSelectImageCommand);
			this.SaveImageCommand = new DelegateCommand<int>(this.OnSaveImageCommand);
		}

        /// <summary>
        /// Set-once injection point; a second assignment throws, so the Closing and Deactivated
        /// handlers are wired up only once.
        /// </summary>
        [Inject]
        public IApplicationState ApplicationState
        {
            set
            {
                if (_applicationState != null)
                {
                    throw new InvalidOperationException("This should only be set via dependency injection once.");
                }
                _applicationState = value;
                _applicationState.Closing += OnApplicationClosing;
                _applicationState.Deactivated += OnApplicationDeactivated;
            }
        }

        [Inject]
		public IMusicClientLogger ClientLogger { protected get; set; }
        
        [Inject]
        public IImageCachePipeline ImageCachePipeline { private get; set; }

        [Inject]
        public IMediaLibrary MediaLibrary { get; set; }

		[Inject]
		public ISerialiser Serialiser { private get; set; }
        
        public OptimisedObservableCollection<Uri> ArtistImageList { get; set; }

		public string ArtistName
		{
			get { return this._artistName; }
			set
			{
				if (value != this._artistName)
				{
					this._artistName = value;
					this.RaisePropertyChanged("ArtistName");
				}
			}
		}

		public ICommand SaveImageCommand { get; private set; }
        
        public ICommand SelectImageCommand { get; private set; }
        
        public int SelectedIndex { get; set; }

		/// <summary>
		/// Tries the serialised file only when the list is empty; the file is always deleted
		/// afterwards, even on failure. If nothing was restored (list already filled, null result,
		/// or an exception), RestoreFromDormant runs instead.
		/// </summary>
		public void RestoreFromTombstoneState()
		{
			bool restorationSuccessful = false;
			// If we have no images, restore from the serialised image uris.
			if (!this.ArtistImageList.Any())
			{
				try
				{
					var urls = this.Serialiser.Deserialize<List<string>>(ArtistImageUriListKey);
					if (urls != null)
					{
                        this.ArtistImageList.ReplaceWith(urls.Select(x => new Uri(x)).ToList(), int.MaxValue);
						restorationSuccessful = true;
						this.RaisePropertyChanged("ArtistImageList");
					}
				}
				catch (Exception ex)
				{
					// A failed deserialise or bad URI string is only logged, so the view falls
					// back to the dormant path.
					var kvp = new KeyValuePair<string, string>("Note", "Artist image gallery uri(s) restoration failed.");
					this.ClientLogger.LogAsync(ex, ClientLogCategory.Landmark, false, kvp);
				}
				finally
				{
					this.Serialiser.TryDestroy(ArtistImageUriListKey);
				}
			}

			if (restorationSuccessful == false)
			{
				this.RestoreFromDormant();
			}
		}

		/// <summary>
		/// Unsubscribes itself and discards any saved URI file so a later launch does not restore
		/// stale images.
		/// </summary>
		private void OnApplicationClosing()
		{
			this._applicationState.Closing -= this.OnApplicationClosing;
			this.Serialiser.TryDestroy(ArtistImageUriListKey);
		}

		/// <summary>
		/// An empty list writes nothing, so an older file, if any, is left in place.
		/// </summary>
		private void OnApplicationDeactivated()
		{
			if (this.ArtistImageList.Any())
			{
				var urls = this.ArtistImageList.Select(x => x.ToString()).ToList();
                this.Serialiser.Serialise(ArtistImageUriListKey, urls);
			}
		}

        /// <summary>
        /// Looks up the URI by position and asks the image cache for it; saving continues in
        /// OnSaveImageCommandComplete once the cache responds.
        /// </summary>
        void OnSaveImageCommand(int index)
        {
            var request = new ImageCacheRequest();
            var imageUrl = this.ArtistImageList[index];
            request.Source = imageUrl.OriginalString;
            this.ImageCachePipeline.BeginRequest(request, this.OnSaveImageCommandComplete);
        }

        /// <summary>
        /// Does nothing when the cache reports failure; any error while opening or saving the
        /// cached file is logged rather than thrown.
        /// </summary>
        void OnSaveImageCommandComplete(IImageCacheResponse response)
		{
            var successful = false;
			if (response.Status)
			{
				try
				{
                    // Strip makes the artist name and short date usable as a file name, since the
                    // date string can contain '/'.
                    var name = this.Strip(String.Format("{0}_{1}.jpg", this.ArtistName, DateTime.Now.ToShortDateString()));
					using (var imageStream = this.Serialiser.CreateMemoryStream(response.IsolatedStoragePath))
					{
						this.MediaLibrary.SavePicture(name, imageStream);
					}
                    MessageBox.BeginShow(Resource.SaveImageMessageTitle, Resource.SaveImageMessageBody, null);
					successful = true;
				}
				catch (Exception ex)
				{
					var kvp = new KeyValuePair<string, string>("Note", "Image Save Failed.");
					this.ClientLogger.LogAsync(ex, ClientLogCategory.Landmark, false, kvp);
				}
			}
		}

        private void OnSelectImageCommand(Uri imageUri)
        {
            // Finds the position of the tapped URI by reference or value equality; First throws if
            // the URI is not in the list.
            int selectedIndex = ArtistImageList.Select((item, index) => new { ItemName = item, Position = index }).First(i => i.ItemName == imageUri).Position;
            this.SelectedIndex = selectedIndex;
            this.Navigation.NavigateTo(string.Concat("/Pages/Store/ArtistImageGalleryFull.xaml?artistName={0}"), this.ArtistName);
        }

		/// <summary>
		/// Rebuilds the collection with the same URIs and raises a change notification so bound
		/// views pick up a fresh instance.
		/// </summary>
		void RestoreFromDormant()
		{
			var urls = new List<Uri>(this.ArtistImageList);
			this.ArtistImageList = null;
			this.ArtistImageList = new OptimisedObservableCollection<Uri>(urls);
			this.RaisePropertyChanged("ArtistImageList");
		}

		/// <summary>
		/// Slashes become '-' and each invalid path character becomes '_', so "A/B_x.jpg" turns
		/// into "A-B_x.jpg".
		/// </summary>
		string Strip(string originalString)
		{
			var strippedString = new StringBuilder(originalString);
			strippedString.Replace('/', '-'); // Replace / to -
			strippedString.Replace('\\', '-'); // Replace \ to -
			foreach (char invalidChar in System.IO.Path.GetInvalidPathChars())
			{
				strippedString.Replace(invalidChar, '_');
			}
			return strippedString.ToString();
		}
	}
}
