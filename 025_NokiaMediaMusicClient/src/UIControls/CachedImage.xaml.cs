namespace Nokia.Media.MusicClient.UIControls
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Interactivity;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Threading.Tasks;

    using Nokia.Media.MusicClient.DependencyInjection;
    using Nokia.Utilities.ImageCache;
    using Nokia.Utilities.Logging;
    using Nokia.Utilities.Serialisation;

    using Microsoft.Phone.Net.NetworkInformation;

    /// <summary>
    /// Provides an image control that sourced an image from the network and caches it in the cache folder.
    /// </summary>
    [CoverageExcludeAttribute]
    public class CachedImage : UserControl
    {
        /// <summary>
        /// This must be known before source is bound, otherwise a burst of attempted decodes of web sites
        /// that no longer exist will slow the application down horribly.
        /// </summary>
        private const BitmapCreateOptions CreateOptions = BitmapCreateOptions.BackgroundCreation |
            BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreImageCache;

        /// <summary>
        /// Identifies the DefaultImageSource dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultImageSourceProperty =
            DependencyProperty.Register("DefaultImageSource", typeof(ImageSource), typeof(CachedImage), null);

        /// <summary>
        /// Identifies the DefaultBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultBackgroundProperty =
            DependencyProperty.Register("DefaultBackground", typeof(Brush), typeof(CachedImage), null);

        /// <summary>
        /// Identifies the ShowAnimationsProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowAnimationsProperty =
            DependencyProperty.Register("ShowAnimations", typeof(bool), typeof(CachedImage), null);

        /// <summary>
        /// Identifies the SourceProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(
            "Source",
            typeof(object),
            typeof(CachedImage),
           new PropertyMetadata(new PropertyChangedCallback((s, e) => { (s as CachedImage).OnSourceChanged(); })));

        /// <summary>
        /// Identifies the StretchProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty StretchProperty =
            DependencyProperty.Register("Stretch", typeof(Stretch), typeof(CachedImage), new PropertyMetadata(Stretch.UniformToFill));

        /// <summary>
        /// Identifies the TeardownModeProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty TeardownModeProperty =
            DependencyProperty.Register(
            "TeardownMode",
            typeof(TeardownMode),
            typeof(CachedImage),
            new PropertyMetadata(new PropertyChangedCallback((s, e) => { (s as CachedImage).OnTeardownModeChanged(); })));

        /// <summary>
        /// Identifies the WiFiOnly dependency property.
        /// </summary>
        public static readonly DependencyProperty WiFiOnlyProperty =
            DependencyProperty.Register(
            "WiFiOnly",
            typeof(bool),
            typeof(CachedImage),
            null);

        /// <summary>
        /// Identifies the AnimationDuration dependency property.
        /// </summary>
        public static readonly DependencyProperty AnimationDurationProperty =
           DependencyProperty.Register(
              "AnimationDuration",
              typeof(TimeSpan),
              typeof(CachedImage),
              new PropertyMetadata(
                 TimeSpan.FromMilliseconds(300),
                 (s, e) => { (s as CachedImage).OnAnimationDurationChanged(); }
                 ));

        /// <summary>
        /// The cache store response engine.
        /// </summary>
        private static IImageCachePipeline _cachePipeline;

        /// <summary>
        /// The serialiser.
        /// </summary>
        private static ISerialiser _serialiser;

        /// <summary>
        /// Is this image loaded.
        /// </summary>
        private bool _firstLayoutComplete = false;

        /// <summary>
        /// whether or not an image load is in progress.
        /// </summary>
        private bool _imageLoadInProgress = false;

        /// <summary>
        /// Whether or not a new image request was made during a previous load.
        /// </summary>
        private bool _imageWaiting = false;

        /// <summary>
        /// Whether the image is fading in.
        /// </summary>
        private bool _imageFadeInProgress = false;

        /// <summary>
        /// The control root.
        /// </summary>
        internal UserControl ControlRoot;

        /// <summary>
        /// The image fade in.
        /// </summary>
        internal Storyboard ImageFadeIn;

        /// <summary>
        /// The image fade in animation.
        /// </summary>
        internal DoubleAnimation ImageFadeInAnimation;

        /// <summary>
        /// The image fade out.
        /// </summary>
        internal Storyboard ImageFadeOut;

        /// <summary>
        /// The image fade out animation.
        /// </summary>
        internal DoubleAnimation ImageFadeOutAnimation;

        /// <summary>
        /// The layout root.
        /// </summary>
        internal Grid LayoutRoot;

        /// <summary>
        /// The image control.
        /// </summary>
        internal Image ImageControl;

        /// <summary>
        /// The content loaded.
        /// </summary>
        private bool _contentLoaded;

        /// <summary>
        /// Initializes a new instance of the <see cref="CachedImage"/> class.
        /// </summary>
        public CachedImage()
        {
            // This must run first: it fills ImageControl, LayoutRoot and the storyboards, and the
            // binding below uses ImageControl.
            InitializeComponent();

            // Attach the ImageControl bindings
            ImageControl.SetBinding(Image.StretchProperty, new Binding() { Path = new PropertyPath("Stretch"), Source = this });
            // Loaded only resets the load flag; the first load is started from OnLayoutUpdated.
            Loaded += OnLoaded;
            LayoutUpdated += OnLayoutUpdated;
        }

        /// <summary>
        /// Occurs when the image fails to load.
        /// </summary>
        public event EventHandler<ExceptionRoutedEventArgs> ImageFailed
        {
            // These events forward to the inner Image, so they fire only for loads the Image makes
            // itself, not for the handler calls made here after SetSource.
            add
            {
                ImageControl.ImageFailed += value;
            }

            remove
            {
                ImageControl.ImageFailed -= value;
            }
        }

        /// <summary>
        /// Occurs when the image has loaded successfully.
        /// </summary>
        public event EventHandler<RoutedEventArgs> ImageOpened
        {
            add
            {
                ImageControl.ImageOpened += value;
            }

            remove
            {
                ImageControl.ImageOpened -= value;
            }
        }

        /// <summary>
        /// Gets or sets the ImageSource that is used when no Source is available, or the specified source fails to load. 
        /// If this image also fails then the Default background will be used.
        /// </summary>
        public ImageSource DefaultImageSource
        {
            get { return GetValue(DefaultImageSourceProperty) as ImageSource; }
            set { SetValue(DefaultImageSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the colour that is used when no Source or DefaultImageSource are available, 
        /// or the specified source fails to load.
        /// </summary>
        public Brush DefaultBackground
        {
            get { return (Brush)GetValue(DefaultBackgroundProperty); }
            set { SetValue(DefaultBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether animations are shown when the image source is changed.
        /// </summary>
        public bool ShowAnimations
        {
            get { return (bool)GetValue(ShowAnimationsProperty); }
            set { SetValue(ShowAnimationsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the source of the image to display. Can either be a url or BitmapImage. 
        /// The image is automatically cache to the local storage if a url is provided.
        /// </summary>
        public object Source
        {
            get { return GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value describing how the image should be stretched to fill the layout.
        /// </summary>
        public Stretch Stretch
        {
            get { return (Stretch)GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value to indicate the teardown mode for this image.
        /// </summary>
        public TeardownMode TeardownMode
        {
            get { return (TeardownMode)GetValue(TeardownModeProperty); }
            set { SetValue(TeardownModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value to indicate whether the image should only be dowwnloaded on WiFi
        /// </summary>
        public bool WiFiOnly
        {
            get
            {
                var value = GetValue(WiFiOnlyProperty);
                // The property is registered without metadata, so a null value reads as false.
                return value != null
                    && (bool)value;
            }

            set { SetValue(WiFiOnlyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the duration of the fading animations in and out
        /// </summary>
        public TimeSpan AnimationDuration
        {
            get { return (TimeSpan)GetValue(AnimationDurationProperty); }
            set { SetValue(AnimationDurationProperty, value); }
        }

        private static IImageCachePipeline CacheStoreImageEngine
        {
            get
            {
                // Created on first use and held in a static field, so every CachedImage shares one
                // pipeline.
                return _cachePipeline ?? (_cachePipeline = Kernel_ImageCachePipeline.Get(0));
            }
        }

        private static ISerialiser Serialiser
        {
            get { return _serialiser ?? (_serialiser = Kernel_Serialiser.Get(0)); }
        }

        /// <summary>
        /// Clears the source for the current image.
        /// </summary>
        public void Clear()
        {
            // Source is cleared last because setting it runs OnSourceChanged, which can then fade
            // to DefaultBackground.
            ImageControl.Source = null;
            LayoutRoot.Background = null;
            Source = null;
        }

        /// <summary>
        /// The OnSourceChanged event handler.
        /// </summary>
        public void OnSourceChanged()
        {
            // Changes before the first layout are dropped; OnLayoutUpdated calls this again once
            // layout is done, picking up the current Source.
            if (!_firstLayoutComplete)
            {
                return;
            }

            // With nothing to show, fade out over DefaultBackground. The flag blocks re-entry
            // until ImageFadeOutCompleted clears it.
            if (Source == null && DefaultImageSource == null && !this._imageFadeInProgress)
            {
                this._imageFadeInProgress = true;
                LayoutRoot.Background = DefaultBackground;
                ImageFadeOut.Completed += this.ImageFadeOutCompleted;
                ImageFadeOut.Begin();
                return;
            }

            // A change during a load or fade only sets _imageWaiting. When that work finishes, it
            // reads Source again, so only the newest source loads and the ones in between are
            // skipped.
            if (this._imageLoadInProgress || this._imageFadeInProgress)
            {
                this._imageWaiting = true;
            }
            else
            {
                this._imageWaiting = false;
                this._imageLoadInProgress = true;
                HideImageAndReplace();
            }
        }

        /// <summary>
        /// Determine if we need to use Unload logic.
        /// </summary>
        public void OnTeardownModeChanged()
        {
            // Only Unload attaches TearDown to Unloaded.
            if (this.TeardownMode == TeardownMode.Unload)
            {
                this.Unloaded += this.TearDown;
            }
        }

        /// <summary>
        /// Updates the animation durations.
        /// </summary>
        public void OnAnimationDurationChanged()
        {
            // Both fades share one duration, 300 ms by default.
            ImageFadeInAnimation.Duration = AnimationDuration;
            ImageFadeOutAnimation.Duration = AnimationDuration;
        }

        // Perform any initialisation we couldn't complete in the constructor.
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // A load cut short while the control was out of the tree would otherwise leave
            // _imageLoadInProgress set, and later source changes would only queue.
            this._imageLoadInProgress = false;
        }

        // Hide the currently displayed image and replace it with that of the new source.
        private void HideImageAndReplace()
        {
            // With animations, the fade-out's Completed event starts the load. Without them, the
            // image is hidden at once and the same handler runs synchronously.
            if (ShowAnimations)
            {
                ImageFadeOut.Completed += this.ImageFadeOutCompleted;
                ImageFadeOut.Begin();
            }
            else
            {
                LayoutRoot.Opacity = 0;
                ImageFadeOutCompleted(null, null);
            }
        }

        // The handler for when the underlying Image tries to load the URI. It failed.
        private void ImageControlImageFailed(object sender, RoutedEventArgs e)
        {
            // With no DefaultImageSource, the image is cleared and DefaultBackground shows
            // through.
            LayoutRoot.Background = DefaultBackground;
            ImageControl.Source = DefaultImageSource;
            
            this._imageLoadInProgress = false;
            // A newer source was queued during this load, so start over with it instead of showing
            // the failed one.
            if (this._imageWaiting)
            {
                this.OnSourceChanged();
            }
            else
            {
                ShowImage();
            }
        }

        // The handler for when the underlying Image loads the image at the given URI.
        private void ImageControlImageOpened(object sender, RoutedEventArgs e)
        {
            this._imageLoadInProgress = false;
            // A newer source arrived during the load, so skip the fade-in and load it straight
            // away.
            if (this._imageWaiting)
            {
                this._imageWaiting = false;
                this.ImageFadeOutCompleted(null, null);
            }
            else
            {
                ShowImage();
            }
        }

        // Completion event handler related to the animation shown when swapping images.
        private void ImageFadeOutCompleted(object sender, EventArgs e)
        {
            // Remove this event handler
            this.ImageFadeOut.Completed -= this.ImageFadeOutCompleted;

            // Check to see if the new source has already been presented in a BitmapImage
            BitmapImage bitmap = ImageControl.Source as BitmapImage;
            if (bitmap != null)
            {
                // Don't dispose default as it might be reused
                if (bitmap != DefaultImageSource)
                {
                    // Clearing UriSource lets the previous bitmap be released before the next one
                    // loads.
                    bitmap.UriSource = null;
                }
            }

            this._imageFadeInProgress = false;
            LayoutRoot.Background = null;
            // A null Source ends on the default image or background through the failure path.
            if (Source == null)
            {
                ImageControlImageFailed(this, new RoutedEventArgs());
                return;
            }

            // already a bitmap image we don't need to deal with it
            BitmapImage bitmapImage = Source as BitmapImage;
            // A ready BitmapImage is shown as given and never goes through the cache.
            if (bitmapImage != null)
            {
                ImageControl.Source = bitmapImage;
                this._imageLoadInProgress = false;
                ShowImage();
                return;
            }

            // Any other object is loaded by its string form.
            string source = Source.ToString();

            // Try to create the url. This will fail if passed a relative uri for example
            Uri uri;
            // Relative or unparsable strings fall through to the cache pipeline.
            if (Uri.TryCreate(source, UriKind.Absolute, out uri))
            {
                // if it's isolated storage open it from the storage, no need to go through the cache provider.
                if (uri.Scheme == "isostore")
                {
                    // Directly loading images from stream has unsupported effect it would hold the stream open. 
                    BitmapImage bitmapImageUri =
                        new BitmapImage { CreateOptions = CreateOptions };
                    try
                    {
                        MemoryStream imageStream =
                            Serialiser.CreateMemoryStream(uri.LocalPath);
                        // A missing file counts as a failed load.
                        if (imageStream == null)
                        {
                            Logger.Error(this, "Failed to find image {0} during 'ImageFadeOutCompleted'", uri.LocalPath);
                            ImageControlImageFailed(this, new RoutedEventArgs());
                            return;
                        }

                        bitmapImageUri.SetSource(imageStream);
                        ImageControl.Source = bitmapImageUri;
                        ImageControlImageOpened(null, null);
                    }
                    catch (IsolatedStorageException ex)
                    {
                        Logger.Error(this, "Unexpected IsolatedStorageException during 'ImageFadeOutCompleted' with '{0}'", ex);
                        ImageControlImageFailed(this, new RoutedEventArgs());
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(this, "Unexpected Exception during 'ImageFadeOutCompleted' with '{0}'", ex);
                        ImageControlImageFailed(this, new RoutedEventArgs());
                    }
                    // An isostore source always returns here, success or failure, and never
                    // reaches the cache pipeline.
                    return;
                }
            }

            // WiFiOnly is passed to the pipeline with the request.
            ImageCacheRequest request = new ImageCacheRequest() { Source = source, OnWifiOnly = WiFiOnly };
            // The request starts on the thread pool, so the UI thread is not blocked. Its callback
            // can arrive on any thread.
            Task.Run(() => CacheStoreImageEngine.BeginRequest(request, OnCacheStoreImageEngineComplete));
        }

        private void OnCacheStoreImageEngineComplete(IImageCacheResponse imageRequest)
        {
            // The result is handled on the UI thread because it touches controls.
            Dispatcher.BeginInvoke(() => OnCacheStoreImageEngineCompleteCore(imageRequest));
        }

        // The handler for the completion of a cache store image engine task.
        private void OnCacheStoreImageEngineCompleteCore(IImageCacheResponse imageResponse)
        {
            // This runs inside a dispatcher callback, so the exception is not seen by the code
            // that set Source.
            if (imageResponse == null)
            {
                throw new ArgumentNullException("imageResponse");
            }

            // A failed status shows the default image, or a queued source if there is one.
            if (!imageResponse.Status)
            {
                Logger.Warning(this, "ImageCacheResponse status was false");
                ImageControlImageFailed(this, new RoutedEventArgs());
                return;
            }

            try
            {
                BitmapImage bitmapImageUri =
                    new BitmapImage { CreateOptions = CreateOptions };

                // Directly loading images from stream has unsupported effect it would hold the stream open. 
                MemoryStream imageStream =
                    Serialiser.CreateMemoryStream(imageResponse.IsolatedStoragePath);

                bitmapImageUri.SetSource(imageStream);
                ImageControl.Source = bitmapImageUri;
                ImageControlImageOpened(null, null);
            }
            catch (IsolatedStorageException ex)
            {
                Logger.Error(this, "Unexpected IsolatedStorageException during 'OnCacheStoreImageEngineCompleteCore' with '{0}'", ex);
                ImageControlImageFailed(this, new RoutedEventArgs());
                return;
            }
            catch (Exception ex)
            {
                Logger.Error(this, "Unexpected Exception during 'OnCacheStoreImageEngineCompleteCore' with '{0}'", ex);
                ImageControlImageFailed(this, new RoutedEventArgs());
                return;
            }
        }

        // Initialisation is deferred until the first layout calculation has completed.
        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            // The handler removes itself, so it runs once per subscription.
            LayoutUpdated -= OnLayoutUpdated;
            if (!_firstLayoutComplete)
            {
                _firstLayoutComplete = true;
                OnSourceChanged();
            }
        }

        private void SetUp(object sender, RoutedEventArgs e)
        {
            // After TearDown this runs on the next Loaded only. Starting from opacity 0 lets the
            // reloaded image fade in.
            Loaded -= SetUp;
            LayoutRoot.Opacity = 0;
            OnSourceChanged();
        }

        // Animates the image into view.
        private void ShowImage()
        {
            // Without animations the image appears at once.
            if (ShowAnimations)
            {
                ImageFadeIn.Begin();
            }
            else
            {
                LayoutRoot.Opacity = 1;
            }
        }

        // Reset the CachedImage to uninitialised state and wait for it to reappear on screen
        private void TearDown(object sender, RoutedEventArgs e)
        {
            // Check to see if the new source has already been presented in a BitmapImage
            BitmapImage bitmap = ImageControl.Source as BitmapImage;
            if (bitmap != null)
            {
                // The bitmap is released while the control is off screen.
                bitmap.UriSource = null;
            }

            ImageControl.Source = null;
            // Re-arm SetUp for when the control returns. The flags are cleared so that reload
            // starts fresh and is not queued.
            Loaded += this.SetUp;
            this._imageLoadInProgress = false;
            this._imageWaiting = false;
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/Nokia.Media.MusicClient;component/UIControls/CachedImage.xaml", UriKind.Relative));
            this.ControlRoot = (UserControl)this.FindName("ControlRoot");
            this.ImageFadeIn = (Storyboard)this.FindName("ImageFadeIn");
            this.ImageFadeInAnimation = (DoubleAnimation)this.FindName("ImageFadeInAnimation");
            this.ImageFadeOut = (Storyboard)this.FindName("ImageFadeOut");
            this.ImageFadeOutAnimation = (DoubleAnimation)this.FindName("ImageFadeOutAnimation");
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
            this.ImageControl = (Image)this.FindName("ImageControl");
        }
    }
}
