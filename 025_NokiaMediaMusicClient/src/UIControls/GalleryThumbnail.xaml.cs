/*
 * A thumbnail that cycles through a list of image URIs using storyboards. Setting Images, or the
 * data context model announcing a new Images value, runs Initialise. A single image is shown
 * still, while two or more start a rotation once the first foreground image has opened. Each
 * completed ImageRotation moves to the next foreground/background pair, and StaticImageCounter
 * copies the background into StaticImage when it ends. Loading subscribes to the model and resumes
 * the rotation; unloading pauses it and unsubscribes, so the data context must be an
 * IMoreInfoModel when loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Media.Animation;
using Nokia.Media.MusicClient.ViewModels.MoreInfo;

namespace Nokia.Media.MusicClient.UIControls
{
    public partial class GalleryThumbnail
    {
        public static readonly DependencyProperty ImagesProperty =
            DependencyProperty.Register(
                "Images",
                typeof (List<Uri>),
                typeof (GalleryThumbnail),
                new PropertyMetadata(ImagesChanged));

        /// <summary>
        /// Index of the image the next SetImageSources puts in front. It matches the image
        /// currently in the background.
        /// </summary>
        private int _imageIndex;
        /// <summary>
        /// Set once Initialise has shown an image. Until then, Pause and Resume do nothing.
        /// </summary>
        private bool _isInitialised;

        public GalleryThumbnail()
        {
            InitializeComponent();

            Loaded += GalleryThumbnail_Loaded;
            Unloaded += GalleryThumbnail_Unloaded;
        }

        private void GalleryThumbnail_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = DataContext as IMoreInfoModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            if (_isInitialised)
            {
                Resume();
            }
        }

        private void GalleryThumbnail_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Pause();
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        public List<Uri> Images
        {
            get
            {
                return GetValue(ImagesProperty) as List<Uri>;
            }
            set
            {
                SetValue(ImagesProperty, value);
            }
        }

        private IMoreInfoModel ViewModel { get; set; }

        private static void ImagesChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // Runs on every new Images value, whether it is set directly or through a binding.
            var thumb = source as GalleryThumbnail;
            thumb.Initialise();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A model change starts over through ReInitialise, which stops and clears the rotation
            // before Initialise runs.
            if (e.PropertyName == "Images")
            {
                ReInitialise();
            }
        }

        public void Initialise()
        {
            if (Images != null && Images.Count > 0)
            {
                // Check if image count is more than 1, to enable rotating
                if (Images.Count > 1)
                {
                    ClearImageSources();
                    _imageIndex = 0;
                    // The rotation starts in the ImageOpened handler once the first foreground
                    // image has loaded, not here.
                    ForegroundImage.ImageOpened += ForegroundImage_ImageOpened;
                    SetImageSources();
                    _isInitialised = true;
                }
                else
                {
                    // With one image, any pending ImageOpened subscription and running rotation
                    // are dropped so the single image stays still.
                    ForegroundImage.ImageOpened -= ForegroundImage_ImageOpened;
                    ImageRotation.Stop();
                    _imageIndex = 0;
                    ForegroundImage.Source = Images[0].ToString();
                    _isInitialised = true;
                }
            }
        }

        public void Resume()
        {
            if (_isInitialised)
            {
                ImageRotation.Resume();
            }
        }

        public void Pause()
        {
            if (_isInitialised)
            {
                ImageRotation.Pause();
            }
        }

        public void ReInitialise()
        {
            // The flag, index and animation are reset before clearing, so Initialise starts again
            // from the first image.
            _isInitialised = false;
            _imageIndex = 0;
            ImageRotation.Stop();

            ClearImageSources();
            Initialise();
        }

        private void ClearImageSources()
        {
            ForegroundImage.Source = null;
            BackgroundImage.Source = null;
            StaticImage.Source = null;
        }

        private void ForegroundImage_ImageOpened(object sender, RoutedEventArgs e)
        {
            // Make sure the fired event is the first one. This is needed to be done to trigger the animation.
            ForegroundImage.ImageOpened -= ForegroundImage_ImageOpened;
            // The background and static layers become visible only once the rotation begins.
            BackgroundImage.Visibility = StaticImage.Visibility = Visibility.Visible;
            ImageRotation.Begin();
        }

        private void ImageRotation_Completed(object sender, EventArgs e)
        {
            // Stopping before Begin restarts the storyboard from its start with the new pair of
            // sources.
            ImageRotation.Stop();
            SetImageSources();
            ImageRotation.Begin();
        }

        private void SetImageSources()
        {
            // Example with three images: successive calls show (0,1), (1,2), then (2,0), and the
            // last call resets the index to 0.
            var images = Images != null ? Images.ToArray() : new Uri[0];
            if (images.Length > 0)
            {
                if (_imageIndex < (images.Length - 1))
                {
                    ForegroundImage.Source = images[_imageIndex].ToString();
                    BackgroundImage.Source = images[_imageIndex + 1].ToString();
                    _imageIndex++;
                }
                else
                {
                    ForegroundImage.Source = images[_imageIndex].ToString();
                    BackgroundImage.Source = images[0].ToString();
                    _imageIndex = 0;
                }
                // Each new pair restarts the counter storyboard, which later copies the background
                // into StaticImage.
                StaticImageCounter.Begin();
            }
        }

        private void StaticImageCounter_Completed(object sender, EventArgs e)
        {
            StaticImage.Source = BackgroundImage.Source;
        }
    }
}
