/*
 * Shows a rotating gallery of images from the Images dependency property. Setting Images calls
 * Initialise: with no images nothing is shown, one image is shown statically, and two or more load
 * a foreground/background pair. Storyboards then drive a loop. The foreground's ImageOpened starts
 * ShowFrontImage, and its completion reveals the background and runs ImageRotation. The completion
 * of ImageRotation moves to the next pair through SetImageSources and rotates again. Loaded and
 * Unloaded attach to and detach from the view model's PropertyChanged, and resume or pause the
 * loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Media.Imaging;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    internal sealed partial class GalleryThumbnail
    {
        public static readonly DependencyProperty ImagesProperty = DependencyProperty.Register("Images",
                                                                                               typeof (List<Uri>),
                                                                                               typeof (GalleryThumbnail),
                                                                                               new PropertyMetadata(null,
                                                                                                                    ImagesChanged));

        /// <summary>
        /// Index of the image currently placed in the foreground. SetImageSources advances it and
        /// wraps it back to 0.
        /// </summary>
        int _incCount;
        /// <summary>
        /// True once Initialise has found at least one image. Pause, Resume and the Loaded handler
        /// all check it.
        /// </summary>
        bool _isInitialised;
        MoreFromArtistViewModel _viewModel;

        void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to the view model's Images restarts the gallery from the first image.
            if (e.PropertyName == "Images")
            {
                ReInitialise();
            }
        }

        void GalleryThumbnailUnloaded(object sender, RoutedEventArgs e)
        {
            Pause();
            // Detaches from the view model so its changes stop reaching this control after unload.
            // Loaded attaches again.
            _viewModel.PropertyChanged -= ViewModelPropertyChanged;
            BackgroundImage.Visibility = Visibility.Collapsed;
        }

        void GalleryThumbnailLoaded(object sender, RoutedEventArgs e)
        {
            _viewModel = Kernel_MoreFromArtistViewModel.Get();
            _viewModel.PropertyChanged += ViewModelPropertyChanged;

            // On reload, rotation resumes only if the gallery was already set up.
            if (_isInitialised)
            {
                Resume();
            }
        }

        public List<Uri> Images
        {
            get { return GetValue(ImagesProperty) as List<Uri>; }
            set { SetValue(ImagesProperty, value); }
        }

        static void ImagesChanged(DependencyObject source,
                                         DependencyPropertyChangedEventArgs e)
        {
            var templateUserControl = source as GalleryThumbnail;
            if (templateUserControl != null)
            {
                templateUserControl.Initialise();
            }
        }

        public void ReInitialise()
        {
            // Resets the index and flag and clears all three images before calling Initialise, so
            // the gallery starts over from image 0.
            _isInitialised = false;
            _incCount = 0;
            ImageRotation.Stop();
            ClearImageSources();
            Initialise();
        }

        public void Initialise()
        {
            ForegroundImage.Opacity = 0.0;
            ImageRotation.Stop();

            // With no images nothing is shown, and _isInitialised keeps its previous value.
            if (Images != null && Images.Count > 0)
            {
                if (Images.Count > 1)
                {
                    ClearImageSources();
                    _incCount = 0;
                    ForegroundImage.ImageOpened += ForegroundImageOpened;
                    SetImageSources();
                    _isInitialised = true;
                }
                else
                {
                    // A single image needs no rotation, so it is shown directly at full opacity.
                    ForegroundImage.Source = new BitmapImage(new Uri(Images[0].ToString()));
                    ForegroundImage.Opacity = 1.0;
                    _isInitialised = true;
                }
            }
        }

        void ForegroundImageOpened(object sender, RoutedEventArgs e)
        {
            ShowFrontImage.Begin();
        }

        public void Pause()
        {
            if (_isInitialised)
            {
                ImageRotation.Stop();
            }
        }

        public void Resume()
        {
            if (_isInitialised)
            {
                DoImageRotation();
            }
        }

        void ClearImageSources()
        {
            ForegroundImage.Source = null;
            BackgroundImage.Source = null;
            StaticImage.Source = null;
        }

        void SetImageSources()
        {
            if (Images != null && Images.Count > 0)
            {
                BackgroundImage.Visibility = Visibility.Collapsed;

                // With three images the foreground/background pairs are (0,1), (1,2), then (2,0),
                // as the index goes 0, 1, 2 and back to 0, so the last image always hands over to
                // the first.
                if (_incCount < Images.Count - 1)
                {
                    ForegroundImage.Source = new BitmapImage(new Uri(Images[_incCount].ToString()));
                    BackgroundImage.Source = new BitmapImage(new Uri(Images[_incCount + 1].ToString()));
                    _incCount++;
                }
                else
                {
                    // With exactly one image the index is already 0, so only the background is set
                    // to that image.
                    if (Images.Count > 1)
                    {
                        ForegroundImage.Source = new BitmapImage(new Uri(Images[_incCount].ToString()));
                    }

                    BackgroundImage.Source = new BitmapImage(new Uri(Images[0].ToString()));
                    _incCount = 0;
                }

                StaticImageCounter.Begin();
            }
        }

        void StaticImageCounterCompleted(object sender, object o)
        {
            // Keeps StaticImage showing the current foreground picture once StaticImageCounter
            // finishes.
            StaticImage.Source = ForegroundImage.Source;
        }

        void DoImageRotation()
        {
            // A storyboard still in the Active state is resumed rather than restarted. In any
            // other state it begins from the start.
            if (ImageRotation.GetCurrentState() == ClockState.Active)
            {
                ImageRotation.Resume();
            }
            else
            {
                ImageRotation.Begin();
            }
        }

        void ImageRotationCompleted(object sender, object o)
        {
            // Stopping first lets DoImageRotation begin the rotation again from the start with the
            // new image pair.
            ImageRotation.Stop();
            SetImageSources();
            DoImageRotation();
        }

        void ShowFrontImageCompleted(object sender, object e)
        {
            BackgroundImage.Visibility = Visibility.Visible;
            DoImageRotation();
        }
    }
}
