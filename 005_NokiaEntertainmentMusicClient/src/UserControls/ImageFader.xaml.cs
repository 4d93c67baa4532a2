/*
 * Cross-fades between a placeholder image (DefaultImageControl) and the assigned Source image
 * (ImageControl) using opacity storyboards that are built on first use and reused after that.
 * Assigning Source fades out a visible image first. Each storyboard's completion handler then
 * compares ImageControl.Source with CurrentSource and either loads the newer source or continues
 * the fade chain, so changes made during an animation are applied when it ends. Nothing runs until
 * Configure is called on load, and a source that fails to load is treated as no source until
 * Source changes again.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Media.Imaging;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    internal partial class ImageFader : MusicUserControl
    {
        /// <summary>
        /// Registered under the name "Source"; its callback clears the failure record and starts
        /// the transition to the new value.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(ImageFader),
                                        new PropertyMetadata(null, OnSourcePropertyAssigned));

        public static readonly DependencyProperty DefaultSourceProperty =
            DependencyProperty.Register("DefaultSource", typeof(ImageSource), typeof(ImageFader),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Read only when a storyboard is first built, so changing it later does not alter fades
        /// that were already created.
        /// </summary>
        public static readonly DependencyProperty MaxOpacityProperty =
            DependencyProperty.Register("MaxOpacity", typeof(double), typeof(ImageFader),
                                        new PropertyMetadata(1d));

        /// <summary>
        /// Length of every fade in milliseconds: 600 gives a 0.6 second fade.
        /// </summary>
        private const int FadeDuration = 600;
        /// <summary>
        /// Stays false until Configure runs, and Source changes made before then are ignored by the
        /// property callback; Configure applies Source itself.
        /// </summary>
        private bool _configured;
        private Storyboard _defaultFadeIn;
        private Storyboard _defaultFadeOut;
        private Storyboard _fadeIn;

        private Storyboard _fadeOut;

        /// <summary>
        /// Set by BeginAnimation and cleared by each completion handler; while it is true, Source
        /// changes start no new fade, and the handler that finishes picks them up.
        /// </summary>
        private bool _isAnimating;

        /// <summary>
        /// Holds the source whose ImageFailed fired, so CurrentSource can report it as null and the
        /// placeholder is shown instead.
        /// </summary>
        private ImageSource _failedSource;

        public ImageFader()
        {
            InitializeComponent();
        }

        public ImageSource Source
        {
            get { return (ImageSource) GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public ImageSource DefaultSource
        {
            get { return (ImageSource) GetValue(DefaultSourceProperty); }
            set { SetValue(DefaultSourceProperty, value); }
        }

        public double MaxOpacity
        {
            get { return (double) GetValue(MaxOpacityProperty); }
            set { SetValue(MaxOpacityProperty, value); }
        }

        /// <summary>
        /// Example: Source is X and X failed to load, so this returns null and the completion
        /// handlers fade the placeholder in.
        /// </summary>
        private ImageSource CurrentSource
        {
            get { return Source == _failedSource ? null : Source; }
        }

        private Storyboard FadeIn
        {
            get { return _fadeIn = SetupStoryBoard(_fadeIn, ImageControl, OnFadeInCompleted, false); }
        }

        private Storyboard FadeOut
        {
            get { return _fadeOut = SetupStoryBoard(_fadeOut, ImageControl, OnFadeOutCompleted, true); }
        }

        private Storyboard DefaultFadeIn
        {
            get
            {
                return _defaultFadeIn = SetupStoryBoard(_defaultFadeIn, DefaultImageControl, OnDefaultFadeInCompleted,
                                                        false);
            }
        }

        private Storyboard DefaultFadeOut
        {
            get
            {
                return _defaultFadeOut = SetupStoryBoard(_defaultFadeOut, DefaultImageControl,
                                                         OnDefaultFadeOutCompleted, true);
            }
        }

        /// <summary>
        /// Returns the cached storyboard when one exists, so the Completed handler is attached only
        /// once. When direction is true the opacity goes from MaxOpacity to 0 (fade out); when
        /// false it goes from 0 to MaxOpacity.
        /// </summary>
        private Storyboard SetupStoryBoard(Storyboard storyboard, Image image, EventHandler<object> onComplete,
                                           bool direction)
        {
            if (storyboard != null)
            {
                return storyboard;
            }

            var fadeDuration = TimeSpan.FromMilliseconds(FadeDuration);

            storyboard = new Storyboard();
            var opacityAnimation = new DoubleAnimation
                {
                    From = direction ? MaxOpacity : 0,
                    To = direction ? 0 : MaxOpacity,
                    Duration = new Duration(fadeDuration)
                };

            Storyboard.SetTarget(opacityAnimation, image);
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath("Opacity").Path);

            storyboard.Children.Add(opacityAnimation);

            opacityAnimation.Completed += onComplete;

            return storyboard;
        }

        protected override void AttachEventHandlers()
        {
        }

        protected override void RemoveEventHandlers()
        {
        }


        private static void OnSourcePropertyAssigned(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = (ImageFader) d;
            // A new assignment clears the failure record, so an earlier failed source no longer
            // hides the new one.
            self._failedSource = null;
            self.OnSourcePropertyAssigned((ImageSource) e.NewValue);
        }

        protected override async void LoadedControl()
        {
            await Configure();
        }

        private void BeginAnimation(Storyboard storyboard)
        {
            _isAnimating = true;
            storyboard.Begin();
        }

        private void OnSourcePropertyAssigned(ImageSource source)
        {
            // Changes that arrive during a fade are not lost: the completion handler sees that
            // ImageControl.Source differs from CurrentSource and applies the change.
            if (!_configured || _isAnimating)
            {
                return;
            }

            // A visible image is faded out first, and OnFadeOutCompleted then loads the new
            // source. A hidden image is replaced directly.
            if (ImageControl.Opacity > 0)
            {
                BeginAnimation(FadeOut);
            }
            else
            {
                SetSourceCore(source);
            }
        }

        private void SetSourceCore(ImageSource image)
        {
            // Three cases: a bitmap that is already decoded (PixelHeight > 0) is handled as opened
            // at once; null fades the placeholder in; anything else waits for ImageOpened or
            // ImageFailed.
            var bitmap = image as BitmapImage;
            ImageControl.Source = image;

            if (bitmap != null && bitmap.PixelHeight > 0)
            {
                OnImageOpened(this, new RoutedEventArgs());
            }
            else if (image == null)
            {
                BeginAnimation(DefaultFadeIn);
            }
            else
            {
                ImageControl.ImageOpened += OnImageOpened;
                ImageControl.ImageFailed += OnImageFailed;
            }
        }

        private async Task Configure()
        {
            if (_configured)
            {
                return;
            }

            DefaultImageControl.Source = DefaultSource;

            if (Source != null)
            {
                _configured = true;

                SetSourceCore(Source);

                return;
            }

            // Waits 500 ms to give Source a chance to arrive before the placeholder is shown.
            // Because _configured is still false, changes during the wait are ignored by the
            // callback and read after it.
            await Task.Delay(500);

            _configured = true;

            if (Source != null)
            {
                SetSourceCore(Source);
            }
            else
            {
                BeginAnimation(DefaultFadeIn);
            }
        }

        /// <summary>
        /// Both handlers are detached so a later load does not fire them twice. The failed image
        /// is then treated as no source, which brings back the placeholder.
        /// </summary>
        private void OnImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            ImageControl.ImageOpened -= OnImageOpened;
            ImageControl.ImageFailed -= OnImageFailed;

            _failedSource = ImageControl.Source;
            OnSourcePropertyAssigned(null);
        }

        private void OnImageOpened(object sender, RoutedEventArgs e)
        {
            ImageControl.ImageOpened -= OnImageOpened;
            ImageControl.ImageFailed -= OnImageFailed;

            // If a fade is running, its completion handler continues the chain. Otherwise a
            // visible placeholder is faded out first, and its completion handler fades this image
            // in.
            if (!_isAnimating)
            {
                if (DefaultImageControl.Opacity > 0)
                {
                    BeginAnimation(DefaultFadeOut);
                }
                else
                {
                    BeginAnimation(FadeIn);
                }
            }
        }

        /// <summary>
        /// Example: A is shown and B is assigned. This fade-out ends, sees A differs from B, and
        /// calls SetSourceCore(B); once B opens, the image fades in.
        /// </summary>
        private void OnFadeOutCompleted(object sender, object e)
        {
            _isAnimating = false;

            if (ImageControl.Source != CurrentSource)
            {
                SetSourceCore(CurrentSource);
            }
            else if (ImageControl.Source == null)
            {
                BeginAnimation(DefaultFadeIn);
            }
            else
            {
                BeginAnimation(FadeIn);
            }
        }

        /// <summary>
        /// If the image became null after fading in, for example because it failed, it fades out,
        /// and OnFadeOutCompleted then brings in the placeholder.
        /// </summary>
        private void OnFadeInCompleted(object sender, object e)
        {
            _isAnimating = false;

            if (ImageControl.Source != CurrentSource)
            {
                SetSourceCore(CurrentSource);
            }
            else if (ImageControl.Source == null)
            {
                BeginAnimation(FadeOut);
            }
        }

        private void OnDefaultFadeOutCompleted(object sender, object e)
        {
            _isAnimating = false;

            if (ImageControl.Source != CurrentSource)
            {
                SetSourceCore(CurrentSource);
            }
            else if (ImageControl.Source == null)
            {
                BeginAnimation(DefaultFadeIn);
            }
            else
            {
                BeginAnimation(FadeIn);
            }
        }

        /// <summary>
        /// The placeholder is now visible; if a real source is already set, the placeholder fades
        /// back out so that image can fade in.
        /// </summary>
        private void OnDefaultFadeInCompleted(object sender, object e)
        {
            _isAnimating = false;

            if (ImageControl.Source != CurrentSource)
            {
                SetSourceCore(CurrentSource);
            }
            else if (ImageControl.Source != null)
            {
                BeginAnimation(DefaultFadeOut);
            }
        }
    }
}
