/*
 * Cycles through a collection of image URIs using two stacked Image elements, showing each new
 * picture only after it has loaded and then waiting ten seconds before loading the next.
 * ShowNextImage loads the next URI into whichever Image is hidden. That Image's ImageOpened
 * handler plays its show storyboard, the storyboard's Completed handler restarts the timer, and
 * the timer's tick calls ShowNextImage again. While handlers are attached, any change to the
 * Source collection stops the timer and either restarts the cycle or hides the images when the
 * collection is empty. The base class's attach, remove and loaded hooks drive subscription and the
 * first start.
 */
namespace Nokia.Entertainment.Music.Client.UserControls
{
    using Nokia.Music.Features.Utilities.Collections;
    using System;
    using System.Collections.Specialized;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Media;
    using Windows.UI.Xaml.Media.Imaging;
    using Windows.UI.Xaml.Media.Animation;

    internal sealed partial class ImageSlideshow
    {
        public static readonly DependencyProperty DefaultSourceProperty = DependencyProperty.Register("DefaultSource", typeof(ImageSource), typeof(ImageSlideshow),
                                                                                                       new PropertyMetadata(null, DefaultSourceChanged));

        public ImageSource DefaultSource
        {
            get { return (ImageSource)GetValue(DefaultSourceProperty); }
            set { SetValue(DefaultSourceProperty, value); }
        }

        /// <summary>
        /// Runs on every change of DefaultSource and copies the new value into the DefaultImage
        /// element.
        /// </summary>
        private static void DefaultSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var slideShow = (ImageSlideshow)d;
            slideShow.SetDefaultSource();
        }

        public void SetDefaultSource()
        {
            this.DefaultImage.Source = this.DefaultSource;
        }

        /// <summary>
        /// Registered under the name "Source" so that it matches the CLR property below rather than
        /// the field name.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("Source", typeof(OptimisedObservableCollection<Uri>), typeof(ImageSlideshow),
                                                                                                    new PropertyMetadata(null, ImageSourcePropertyChangedCallback));

        public OptimisedObservableCollection<Uri> Source
        {
            get { return (OptimisedObservableCollection<Uri>)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        /// <summary>
        /// Position in Source of the most recently loaded image. It is reset to 0 on load, and
        /// ShowNextImage increments it before reading, so with three URIs the order is 1, 2, 0, 1
        /// and so on.
        /// </summary>
        private int _imageIndex;
        private readonly DispatcherTimer _timer = new DispatcherTimer();
        /// <summary>
        /// Tells the Source property callback whether to subscribe to a new collection immediately
        /// or leave that to AttachEventHandlers.
        /// </summary>
        private bool _handlersAttached;

        public ImageSlideshow()
        {
            this.InitializeComponent();
        }

        protected override void AttachEventHandlers()
        {
            // Each image stays on screen for this interval, counted from the end of its show
            // storyboard.
            this._timer.Interval = TimeSpan.FromSeconds(10);
            this._timer.Tick += this.TimerOnTick;
            this._handlersAttached = true;
            if (this.Source != null)
            {
                // The collection present when handlers attach is watched here; a collection
                // assigned later is subscribed in ImageSourcePropertyChangedCallback.
                this.Source.CollectionChanged += this.SourceOnCollectionChanged; 
            }
        }

        /// <summary>
        /// Any add, remove or reset lands here. The index is not reset, and the modulo in
        /// ShowNextImage brings it back into range for the new count.
        /// </summary>
        private void SourceOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            this._timer.Stop();
            if (this.Source != null)
            {
                if (this.Source.Count > 0)
                {
                    this.Start();
                }
                else
                {
                    this.HideImages.Begin();
                }
            }
        }

        /// <summary>
        /// Besides unsubscribing, this stops the cycle, hides both images and drops their bitmaps.
        /// </summary>
        protected override void RemoveEventHandlers()
        {
            this._timer.Tick -= this.TimerOnTick;
            this._handlersAttached = false;
            if (this.Source != null)
            {
                this.Source.CollectionChanged -= this.SourceOnCollectionChanged;
            }
            this._timer.Stop();
            this.HideImages.Begin();
            this.Image1.Source = null;
            this.Image2.Source = null;
        }

        protected override void LoadedControl()
        {
            this._imageIndex = 0;
            if (this.Source != null && this.Source.Count > 0)
            {
                this.Start();
            }
        }

        /// <summary>
        /// The timer is stopped first so that a pending tick cannot advance on the old collection.
        /// </summary>
        private static void ImageSourcePropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var imageSlideshow = (ImageSlideshow)dependencyObject;
            // A new non-null collection is watched and started here when handlers are attached;
            // otherwise that happens on load.
            imageSlideshow._timer.Stop();
            // The value is read with 'as', so a null old value simply skips the unsubscribe.
            var oldSource = dependencyPropertyChangedEventArgs.OldValue as OptimisedObservableCollection<Uri>;
            if (oldSource != null)
            {
                oldSource.CollectionChanged -= imageSlideshow.SourceOnCollectionChanged;
            }
            if (imageSlideshow.Source == null)
            {
                imageSlideshow.HideImages.Begin();
            }
            else if (imageSlideshow._handlersAttached)
            {
                imageSlideshow.Source.CollectionChanged += imageSlideshow.SourceOnCollectionChanged;
                if (imageSlideshow.Source.Count > 0)
                {
                    imageSlideshow.Start();
                }
            }
        }

        private void Start()
        {
            ShowNextImage();
        }

        /// <summary>
        /// A one-shot handler: ShowNextImage subscribes it before each load, and it detaches itself
        /// so later source changes do not replay the storyboard. Completed is likewise subscribed
        /// for one run only.
        /// </summary>
        private void Image1OnImageOpened(object sender, RoutedEventArgs routedEventArgs)
        {
            this.Image1.ImageOpened -= this.Image1OnImageOpened;
            this.ShowImageOne.Completed += this.ShowImageOneOnCompleted;
            this.ShowImageOne.Begin();
        }

        private void Image2OnImageOpened(object sender, RoutedEventArgs routedEventArgs)
        {
            this.Image2.ImageOpened -= this.Image2OnImageOpened;
            this.ShowImageTwo.Completed += ShowImageTwoOnCompleted;
            this.ShowImageTwo.Begin();
        }

        /// <summary>
        /// The timer restarts only when the storyboard finishes, so the next load cannot overlap a
        /// running animation.
        /// </summary>
        private void ShowImageTwoOnCompleted(object sender, object o)
        {
            this.ShowImageTwo.Completed -= this.ShowImageTwoOnCompleted;
            this._timer.Start();
        }

        private void ShowImageOneOnCompleted(object sender, object o)
        {
            this.ShowImageOne.Completed -= ShowImageOneOnCompleted;
            this._timer.Start();
        }

        /// <summary>
        /// With a single image the tick does nothing and the timer keeps running. Otherwise the
        /// timer is stopped until the next image's storyboard completes.
        /// </summary>
        private void TimerOnTick(object sender, object o)
        {
            if (this.Source != null && this.Source.Count > 1)
            {
                this._timer.Stop();
                this.ShowNextImage();
            }
        }

        /// <summary>
        /// The bitmap most recently handed to one of the two Image elements.
        /// </summary>
        private BitmapImage _bmi;

        private void ShowNextImage()
        {
            if (this.Source != null && this.Source.Count > 0)
            {
                // Wraps the index. For example, with Count 3 and index 2, the result is (2 + 1) %
                // 3 = 0.
                this._imageIndex = (this._imageIndex + 1) % this.Source.Count;
                this._bmi = new BitmapImage(this.Source[this._imageIndex]);

                // A visible Image1 means it is the image being shown, so the new bitmap goes into
                // Image2. Otherwise it goes into Image1. The handler is attached before the source
                // is assigned so that the ImageOpened event is not missed.
                if (this.Image1.Opacity > 0)
                {
                    this.Image2.ImageOpened += this.Image2OnImageOpened;
                    this.Image2.Source = this._bmi;
                }
                else
                {
                    this.Image1.ImageOpened += this.Image1OnImageOpened;
                    this.Image1.Source = this._bmi;
                }
            }
        }
    }
}
