/*
 * Renders a tile image offscreen, saves it as a PNG in isolated storage and hands the saved path
 * to a caller's callback. Setting TileSize resizes the control and its image parts. Setting
 * TileMode to BoxedTitle clips the image into a top area and a bottom title strip. BeginRender
 * stores or calls the callback, forces layout at the tile size, then loads the image from the
 * cache or from its URI. ImageOpened snapshots the laid-out root, writes it under a new GUID-based
 * name and reports the path, while ImageFailed reports whatever path is current.
 */
namespace Nokia.Utilities.TileRenderer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using Nokia.Utilities.ImageCache;
    using Nokia.Utilities.Serialisation;
    using Nokia.Utilities.UI.Localisation;
    using Nokia.Utilities.UI.TileRenderer;

    public partial class TileRenderer8 : UserControl, ITileRenderer
    {
        public TileRenderer8()
        {
            this.InitializeComponent();
            // The title image control gets the same bitmap that ApplyImageSource loads, so one
            // load fills both the main image and the title image.
            this.TitleImageControl.Source = this.ImageBitmapSource;
            // Setting the size here runs TileSizeChanged, so the control and its parts start at
            // 336x336.
            this.TileSize = new Size(336, 336);
            this.TitleTextBlock.FlowDirection = new FlowDirectionHelper().FlowDirection;
        }

        /// <summary>
        /// Set by BeginRender only while ImagePath is empty and never cleared, so every later
        /// ImageOpened or ImageFailed calls it again.
        /// </summary>
        private Action<string> _postRenderCallback;

        /// <summary>
        /// Static and shared by all instances; it must be set before BeginRender, because
        /// ApplyImageSource dereferences it with no null check.
        /// </summary>
        public static IImageCachePipeline CacheStoreImageEngine { private get; set; }

        /// <summary>
        /// Also static, and also needed before BeginRender whenever the cache reports a stored
        /// copy.
        /// </summary>
        public static ISerialiser Serialiser { private get; set; }

        /// <summary>
        /// Stays null until the first ImageOpened that passes its size check. After that,
        /// BeginRender hands it straight to the new callback.
        /// </summary>
        public string ImagePath { get; private set; }

        public Uri ImageSource
        {
            get { return (Uri)this.GetValue(ImageSourceProperty); }
            set { this.SetValue(ImageSourceProperty, value); }
        }

        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(
            "ImageSource",
            typeof(Uri),
            typeof(TileRenderer8),
            null);

        public TileMode TileMode
        {
            get
            {
                return (TileMode)this.GetValue(TileStyleProperty);
            }
             
            set { this.SetValue(TileStyleProperty, value); }
        }

        /// <summary>
        /// Registered under the name TileMode, and only its change callback adjusts the clipping.
        /// </summary>
        public static readonly DependencyProperty TileStyleProperty = DependencyProperty.Register(
            "TileMode",
            typeof(TileMode),
            typeof(TileRenderer8),
            new PropertyMetadata(TileModeChanged));

        public Size TileSize
        {
            get
            {
                return (Size)this.GetValue(TileSizeProperty);
            }

            set { this.SetValue(TileSizeProperty, value); }
        }

        public static readonly DependencyProperty TileSizeProperty = DependencyProperty.Register(
            "TileSize",
            typeof(Size),
            typeof(TileRenderer8),
            new PropertyMetadata(TileSizeChanged));

        public string TitleText
        {
            get { return (string)this.GetValue(TitleTextProperty); }
            set { this.SetValue(TitleTextProperty, value); }
        }

        public static readonly DependencyProperty TitleTextProperty = DependencyProperty.Register(
            "TitleText",
            typeof(string),
            typeof(TileRenderer8),
            new PropertyMetadata(TitleTextChanged));

        public void BeginRender(Action<string> action)
        {
            // If no image has been saved yet, the callback is kept for ImageOpened or ImageFailed
            // to call. Otherwise the earlier path is reported at once, and the tile is still
            // rendered again below.
            if (string.IsNullOrEmpty(this.ImagePath))
            {
                _postRenderCallback = action;
            }
            else
            {
                action(ImagePath);
            }

            // Layout runs first so that LayoutRoot's actual size equals TileSize when ImageOpened
            // compares them.
            this.ArrangeAndMeasure(this.TileSize);
            this.ApplyImageSource();
        }

        private static void TileModeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var renderer = (TileRenderer8)source;
            var newStyle = (TileMode)e.NewValue;

            // Only BoxedTitle changes the layout. Switching back to Default leaves the earlier
            // clips and visibility in place.
            if (newStyle == TileMode.BoxedTitle)
            {
                renderer.TitleTextBlock.MaxHeight = 77;
                renderer.TitleBackground.Visibility = Visibility.Visible;

                // With the 336x336 default, the image keeps rows 0 to 240 and the title image
                // starts at 240, the bottom 96 pixels. These clips use TileSize at this moment and
                // TileSizeChanged does not redo them, so the size must be set before the mode.
                renderer.ImageClip.Clip = new RectangleGeometry
                {
                    Rect = new Rect(0.0, 0.0, renderer.TileSize.Width, renderer.TileSize.Height - 96)
                };

                renderer.TitleImageClip.Visibility = Visibility.Visible;
                renderer.TitleImageClip.Clip = new RectangleGeometry
                {
                    Rect = new Rect(0.0, renderer.TileSize.Height - 96, renderer.TileSize.Width, renderer.TileSize.Height )
                };
            }
        }

        static void TileSizeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)     
        {
            TileRenderer8 renderer = (TileRenderer8)source;
            var tileSize = (Size)e.NewValue;
            
			// The chained assignment gives the control, both image controls and the layout root
			// the same height; the next line does the same for width.
			renderer.Height = renderer.ImageControl.Height = renderer.TitleImageControl.Height = renderer.LayoutRoot.Height = tileSize.Height;
            renderer.Width = renderer.ImageControl.Width = renderer.TitleImageControl.Width = renderer.LayoutRoot.Width = tileSize.Width;
        }

        static void TitleTextChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var renderer = source as TileRenderer8;
            renderer.TitleTextBlock.Text = (string)e.NewValue;
        }

        private void ApplyImageSource()
        {
            Uri source = this.ImageSource;
            // FromCacheOnly limits the request to a stored copy, and the response is read at once
            // below.
            IImageCacheResponse response = TileRenderer8.CacheStoreImageEngine.BeginRequest(new ImageCacheRequest
                                          {
                                              Source = source.OriginalString,
                                              FromCacheOnly = true,
                                          }, null);


            MemoryStream stream;
            // Check to see if the image exists in the cache
            if (!string.IsNullOrEmpty(response.IsolatedStoragePath) && response.Status && response.IsFromCache)
            {
                stream = TileRenderer8.Serialiser.CreateMemoryStream(response.IsolatedStoragePath);

                // If a valid stream is created we can set the image source based on this, if not fall back to the image download request.
                if (stream != null && stream.Length > 0)
                {
                    try
                    {
                        // A null ImageSource would already have thrown NullReferenceException at
                        // OriginalString above.
                        this.ImageBitmapSource.SetSource(stream);

                        // A cached image is set from a stream, so ImageOpened is called directly
                        // here and the URI path is skipped.
                        this.ImageOpened(this, new RoutedEventArgs());
                        return;
                    }
                    catch (Exception)
                    {
                        // Falling back to the image download request.
                    }
                }
            }

            // Reached on a cache miss, an empty or null stream, or a decode that threw; the bitmap
            // then loads from the URI itself.
            this.ImageBitmapSource.UriSource = source;
        }

        private void ArrangeAndMeasure(Size size)
        {
            this.Arrange(new Rect(new Point(0, 0), size));
            this.Measure(size);
        }

        private void ImageFailed(object sender, RoutedEventArgs e)
        {
            // Reports the current path, which is null if no render has been saved yet.
            if (_postRenderCallback != null)
            {
                _postRenderCallback(ImagePath);
            }
        }

        private void ImageOpened(object sender, RoutedEventArgs e)
        {
            // A load that finishes before layout matches TileSize would capture a wrongly sized
            // image, so it is dropped without calling back.
            if (this.TileSize != new Size(this.LayoutRoot.ActualWidth, this.LayoutRoot.ActualHeight))
            {
                //Discard the event.
                return;
            }
            // The N format gives 32 hex digits without hyphens, so each render writes a new file.
            this.ImagePath =  string.Format("/Shared/ShellContent/{0}.png", Guid.NewGuid().ToString("N"));

            using (MemoryStream stream = new MemoryStream())
            {
                // Snapshots LayoutRoot as rendered, with no extra transform.
                WriteableBitmap source = new WriteableBitmap(this.LayoutRoot, null);
                source.SavePng(stream);
                // Rewinds after encoding so that CopyTo starts at the first PNG byte rather than
                // at the end.
                stream.Seek(0, SeekOrigin.Begin);

                using (var store = SerialiserContext.OpenForWrite("TileRendered"))
                using (var home = IsolatedStorageFile.GetUserStoreForApplication())
                using (IsolatedStorageFileStream output = new IsolatedStorageFileStream(this.ImagePath, FileMode.Create, FileAccess.Write, home))
                {
                    stream.CopyTo(output);
                    output.Close();
                }
            }

            // Forces a collection once the bitmap and memory stream are out of scope.
            GC.Collect();

            if (_postRenderCallback != null)
            {
                _postRenderCallback(ImagePath);
            }
        }
    }
}
