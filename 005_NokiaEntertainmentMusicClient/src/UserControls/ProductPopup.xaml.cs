using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.ViewModels.Store;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    /// <summary>
    /// User control to represent the Product Popup details.
    /// </summary>
    sealed partial class ProductPopup : MusicUserControl
    {
        #region Properties

        /// <summary>
        /// Gets the specific view model for this user control.
        /// </summary>
        private ProductPopupViewModel ViewModel
        {
            get { return Kernel_ProductPopupViewModel.Get(); }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Constructor for the User Control. 
        /// </summary>
        public ProductPopup()
        {
            InitializeComponent();
            DataContext = ViewModel;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Attaches event handlers.
        /// </summary>
        protected override void AttachEventHandlers()
        {
            if (ViewModel != null)
            {
                ViewModel.ShowAlbumDetails += OnPopupOpened;
                ViewModel.HideAlbumDetails += OnHideAlbumDetails;

                // The view model may already have an active album before these handlers are
                // attached. In that case the show event was missed, so the popup opens here.
                if (ViewModel.ShowActiveAlbum)
                {
                    //if the active album is set already, we should open the popup.
                    OnPopupOpened();
                }
            }

            if (ShowPopup != null)
            {
                ShowPopup.Completed += ShowPopupCompleted;
            }

            if (HidePopup != null)
            {
                HidePopup.Completed += OnHidePopupCompleted;
            }
        }

        /// <summary>
        /// Removes event handlers.
        /// </summary>
        protected override void RemoveEventHandlers()
        {
            if (ViewModel != null)
            {
                ViewModel.ShowAlbumDetails -= OnPopupOpened;
                ViewModel.HideAlbumDetails -= OnHideAlbumDetails;
            }

            if (ShowPopup != null)
            {
                ShowPopup.Completed -= ShowPopupCompleted;
            }

            if (HidePopup != null)
            {
                HidePopup.Completed -= OnHidePopupCompleted;
            }
        }

        /// <summary>
        /// Load final parts of the UserControl when splash screen is no longer shown.
        /// </summary>
        protected override void LoadedControl()
        {
            // There is nothing to do here...
        }

        /// <summary>
        /// Opens the popup and starts its show animations.
        /// </summary>
        private void OnPopupOpened()
        {
            if (ThePopup != null)
            {
                // This guard keeps a repeated show request from restarting the show animations
                // while the popup is already open.
                if (!ThePopup.IsOpen)
                {
                    ThePopup.IsOpen = true;
                    ShowPopup.Begin();
                    ShowOverlay.Begin();
                }
            }
        }

        /// <summary>
        /// method to hide the album details
        /// </summary>
        private void OnHideAlbumDetails()
        {
            // Setting IsOpen to false raises the popup's Closed event. That starts the hide
            // animations in OnPopupClosed.
            if (ThePopup != null)
                ThePopup.IsOpen = false;
        }

        /// <summary>
        /// When the animation completes, do the passing selection.
        /// </summary>
        /// <param name="sender">usual parameter</param>
        /// <param name="e">usual parameter</param>
        private void ShowPopupCompleted(object sender, object e)
        {
            // Selection, image and button state are restored only when the selected track is one
            // of the list's items. Otherwise nothing below runs.
            if (SongsList != null && SongsList.Items != null && ViewModel.SelectedTrack != null && SongsList.Items.Contains(ViewModel.SelectedTrack))
            {
                SongsList.SelectedIndex = ViewModel.SelectedIndex;
                SongsList.ScrollIntoView(ViewModel.SelectedTrack);
                //if the image was not completed set it.
                if (ArtistPopupImageFader.Source == null)
                {
                    var thumbnailBinding = new Binding();
                    thumbnailBinding.Source = ViewModel.ActiveAlbum.Thumb320Uri;
                    ArtistPopupImageFader.SetBinding(ImageFader.ImageSourceProperty, thumbnailBinding);
                }

                // This returns the purchase button to its Normal visual state each time the popup
                // finishes showing.
                VisualStateManager.GoToState(PurchaseAlbumButton, "Normal", true);
            }
        }

        /// <summary>
        /// Triggered when the storyboard completes
        /// </summary>
        /// <param name="sender">The storyboard</param>
        /// <param name="e">The parameters for the animation completion.</param>
        private void OnHidePopupCompleted(object sender, object e)
        {
            // The view model is notified first. Then the image is cleared so the next show rebinds
            // it, and the popup is made sure to be closed.
            ViewModel.FireHideAlbumDetails();
            if (ThePopup != null)
            {
                ArtistPopupImageFader.Source = null;
                ThePopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Event handling method for popup being closed
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private void OnPopupClosed(object sender, object e)
        {
            if (ThePopup != null)
            {
                ThePopup.IsOpen = false;
            }

            // The hide animations run after the popup is already closed. Completing HidePopup
            // leads to OnHidePopupCompleted.
            HideOverlay.Begin();
            HidePopup.Begin();
        }

        /// <summary>
        /// Triggered when the selection is changed from the UI.
        /// </summary>
        /// <param name="sender">The caller of the event</param>
        /// <param name="selectionChangedEventArgs">The parameter object for this event.</param>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            if (SongsList == null || ViewModel.ActiveAlbum == null)
            {
                return;
            }

            // The list's selection always follows the view model's index, so a click in the list
            // is overwritten with that index.
            SongsList.SelectedIndex = ViewModel.SelectedIndex;
        }

        #endregion
    }
}
