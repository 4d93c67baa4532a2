/*
 * Shows an artist's picture gallery. LoadArtist fetches the artist's details through
 * MoreFromArtist, which must already be set, and then fills ArtistImages from them. The chosen
 * image in ImageSelected feeds two commands, save-to-file and set-as-lock-screen. Both commands
 * are enabled only while an image is chosen and the internet is available. Whenever either
 * condition changes, ImageSelected's setter and the network hook re-raise CanExecuteChanged so
 * bound controls refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.MoreFromArtist;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Music.Private.Views;
using Nokia.Music.Features.Platform;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.Storage.Streams;
using Windows.Graphics.Imaging;
using Nokia.Entertainment.Music.Client.Models.Settings;


namespace Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist
{
    internal sealed class PictureGalleryViewModel : ViewModelBase
    {
        /// <summary>
        /// Caps how many panorama images are taken. Panorama images are listed before full images,
        /// so the gallery holds at most ten images.
        /// </summary>
        private const int MaxPanoImages = 5;
        /// <summary>
        /// Caps how many full images the gallery takes from the artist details.
        /// </summary>
        private const int MaxFullImages = 5;

        /// <summary>
        /// Stays null until LoadArtist completes. OnSave reads the artist name from it with no null
        /// check.
        /// </summary>
        private ArtistsView _artistView;

        /// <summary>
        /// Change this only through ImageSelected, so that both commands are asked to re-evaluate.
        /// </summary>
        private Uri _imageSelected;

        /// <summary>
        /// The Notification manager.
        /// </summary>
        [Inject]
        public INotificationManager NotificationManager { private get; set; }

        [Inject]
        public IMoreFromArtist MoreFromArtist { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        public PictureGalleryViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            ArtistImages = new Nokia.Music.Features.Utilities.Collections.OptimisedObservableCollection<Uri>();

            SetAsLockScreen = new DelegateCommand(OnSetAsLockScreen, CanUseImage);
            SaveCommand = new DelegateCommand(OnSave, CanUseImage);
        }

        /// <summary>
        /// The image is read from its remote URI, so nothing happens while offline. A null file
        /// from the picker means the user cancelled, and nothing is written. Because the method is
        /// async void, its exceptions cannot be observed by the caller.
        /// </summary>
        private async void OnSave()
        {
            if (InternetAvailable)
            {
                FileSavePicker fileSavePicker = new FileSavePicker();
                fileSavePicker.SuggestedStartLocation = PickerLocationId.PicturesLibrary;
                fileSavePicker.SuggestedFileName = this._artistView.ArtistDetails.Name;
                fileSavePicker.FileTypeChoices.Add("Image", new List<string> { ".jpg" });
                StorageFile storageFile = await fileSavePicker.PickSaveFileAsync();
                if (storageFile != null)
                {
                    // Holds off other apps' updates to the file until CompleteUpdatesAsync runs
                    // after the write.
                    CachedFileManager.DeferUpdates(storageFile);

                    RandomAccessStreamReference streamRef = RandomAccessStreamReference.CreateFromUri(this.ImageSelected);
                    IRandomAccessStreamWithContentType inputStream = await streamRef.OpenReadAsync();
                    // The buffer is sized to the whole stream and filled in one read.
                    // Convert.ToUInt32 throws if the size exceeds the uint range.
                    Windows.Storage.Streams.Buffer buffer = new Windows.Storage.Streams.Buffer(Convert.ToUInt32(inputStream.Size));
                    IBuffer imageBuffer = await inputStream.ReadAsync(buffer, buffer.Capacity, InputStreamOptions.None);
                    await FileIO.WriteBufferAsync(storageFile, imageBuffer);

                    await CachedFileManager.CompleteUpdatesAsync(storageFile);
                }
            }
        }

        public async System.Threading.Tasks.Task LoadArtist(string id, string name)
        {
            this._artistView = await this.MoreFromArtist.GetArtistDetailsAsync(id, name);
            // GetImages builds a fresh list from the details just loaded. The list is empty if no
            // details came back.
            this.ArtistImages.ReplaceWith(this.GetImages, int.MaxValue);
        }

        private void OnSetAsLockScreen()
        {
            if (!InternetAvailable) { return; }
            // This call is not awaited, so any failure in it is not seen here.
            NotificationManager.SetLockScreenImageWithoutPermissionCheckAsync(ImageSelected, true);
        }

        private bool CanUseImage()
        {
            // Serves as CanExecute for both commands.
            return ImageSelected != null && InternetAvailable;
        }

        public override void LogSnapView(string callingType)
        {
            base.LogSnapView(callingType);
            this.MusicAnalytics.LogAction(Nokia.Entertainment.Music.Client.Models.Analytics.AnalyticsEventType.SnapViewActivated, callingType, false);
        }

        /// <summary>
        /// Gets the SetAsLockScreen command.
        /// </summary>
        public ICommand SetAsLockScreen
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the Save command.
        /// </summary>
        public ICommand SaveCommand
        {
            get;
            private set;
        }

        public Nokia.Music.Features.Utilities.Collections.OptimisedObservableCollection<Uri> ArtistImages
        {
            get; 
            private set;
        }

        public Uri ImageSelected
        {
            get
            {
                return _imageSelected;
            }
            set
            {
                _imageSelected = value;
                SetAsLockScreen.RaiseCanExecuteChanged();
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A network change can flip InternetAvailable, so both commands are re-queried.
        /// </summary>
        protected override async System.Threading.Tasks.Task NetworkStatusChangedHook()
        {
            await base.NetworkStatusChangedHook();

            this.SetAsLockScreen.RaiseCanExecuteChanged();
            this.SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Example: 7 panorama URIs and 3 full URIs give 5 + 3 = 8 entries, panorama first.
        /// </summary>
        private IList<Uri> GetImages
        {
            get
            {
                List<Uri> imageUris = new List<Uri>();

                if (this._artistView == null)
                    return imageUris;

                if (this._artistView.ArtistDetails == null)
                    return imageUris;

                IList<Uri> panoramaImageUris = this._artistView.ArtistDetails.PanoramaImageUriList;
                if (panoramaImageUris != null && panoramaImageUris.Any())
                {
                    imageUris.AddRange(panoramaImageUris.Take(MaxPanoImages));
                }

                IList<Uri> fullImageUris = this._artistView.ArtistDetails.FullImageUriList;
                if (fullImageUris != null && fullImageUris.Any())
                {
                    imageUris.AddRange(fullImageUris.Take(MaxFullImages));
                }

                return imageUris;
            }
        }
    }
}
