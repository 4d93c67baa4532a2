/*
 * A favourite toggle that tells its view model which artist to track. The artist comes either from
 * explicit id and name values or from the active song. Changing ArtistId or ArtistName updates the
 * view model with those values if either one is non-empty. Changing ActiveSong updates it from
 * that song's artist when the song is not null. Refresh uses the explicit values when ArtistName
 * is non-empty and the active song otherwise. EventSource goes along with every update, but
 * changing it triggers no update itself.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.Models.Playback;
using Nokia.Media.MusicClient.ViewModels.Favourites;

namespace Nokia.Media.MusicClient.UIControls
{
    public partial class FavouriteButton
    {
        public static readonly DependencyProperty ActiveSongProperty =
            DependencyProperty.Register(
                "ActiveSong",
                typeof(IMediaQueueEntry),
                typeof(FavouriteButton),
                new PropertyMetadata(null, ActiveSongUpdated));

        public static readonly DependencyProperty ArtistIdProperty =
            DependencyProperty.Register(
                "ArtistId",
                typeof(string),
                typeof(FavouriteButton),
                new PropertyMetadata(null, ActiveSongDetailsUpdated));

        public static readonly DependencyProperty ArtistNameProperty =
            DependencyProperty.Register(
                "ArtistName",
                typeof(string),
                typeof(FavouriteButton),
                new PropertyMetadata(null, ActiveSongDetailsUpdated));

        /// <summary>
        /// Has no change callback. Its value is read only when another property or Refresh triggers
        /// an update.
        /// </summary>
        public static readonly DependencyProperty EventSourceProperty =
            DependencyProperty.Register(
                "EventSource",
                typeof(string),
                typeof(FavouriteButton),
                new PropertyMetadata(null));

        public FavouriteButton()
        {
            InitializeComponent();

            // The view model comes from the locator only at run time; in a design tool that step
            // is skipped.
            if (!DesignerProperties.IsInDesignTool)
            {
                ViewModel = ViewModelLocator.FavouriteButtonViewModel;
                DataContext = ViewModel;
            }
        }

        public IMediaQueueEntry ActiveSong
        {
            get
            {
                return (IMediaQueueEntry) GetValue(ActiveSongProperty);
            }
            set
            {
                SetValue(ActiveSongProperty, value);
            }
        }

        public string ArtistId
        {
            get
            {
                return (string) GetValue(ArtistIdProperty);
            }
            set
            {
                SetValue(ArtistIdProperty, value);
            }
        }

        public string ArtistName
        {
            get
            {
                return (string) GetValue(ArtistNameProperty);
            }
            set
            {
                SetValue(ArtistNameProperty, value);
            }
        }

        public string EventSource
        {
            get
            {
                return (string) GetValue(EventSourceProperty);
            }
            set
            {
                SetValue(EventSourceProperty, value);
            }
        }

        /// <summary>
        /// Shared instance from the locator, also used as the DataContext, so bindings and these
        /// calls reach the same object.
        /// </summary>
        private FavouriteButtonViewModel ViewModel { get;  set; }

        public void Refresh()
        {
            // Only ArtistName decides the branch. With ArtistName empty and ArtistId set, the
            // active song is still used.
            if (!string.IsNullOrEmpty(ArtistName))
            {
                InitializeFavouriteUpdater();
            }
            else
            {
                InitializeFavouriteUpdater(ActiveSong);
            }
        }

        private static void ActiveSongDetailsUpdated(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var thisLocal = (FavouriteButton) dependencyObject;
            thisLocal.InitializeFavouriteUpdater();
        }

        private static void ActiveSongUpdated(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var thisLocal = (FavouriteButton) dependencyObject;
            // Uses the new value from the event arguments instead of reading the property again.
            thisLocal.InitializeFavouriteUpdater((IMediaQueueEntry) dependencyPropertyChangedEventArgs.NewValue);
        }

        private void InitializeFavouriteUpdater()
        {
            // One non-empty value is enough; the other goes along as it is, even when it is null
            // or empty.
            if (!string.IsNullOrEmpty(ArtistId) || !string.IsNullOrEmpty(ArtistName))
            {
                ViewModel.InitializeFavouriteUpdater(ArtistId, ArtistName, EventSource);
            }
        }

        private void InitializeFavouriteUpdater(IMediaQueueEntry activeSong)
        {
            if (activeSong != null)
            {
                ViewModel.InitializeFavouriteUpdater(activeSong.ArtistId, activeSong.ArtistName, EventSource);
            }
        }
    }
}
