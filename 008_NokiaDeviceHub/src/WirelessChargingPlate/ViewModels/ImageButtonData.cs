/*
 * Describes one image button. It is either the default add button, whose icon is a theme-specific
 * asset, or a button for an app notification source, whose icon is fetched by that source's
 * product id. For notification buttons, IconImage returns an empty 80x80 image at once and fills
 * it later inside Helper.GuiAsync. The fetched bitmap is first recolored with Strip or
 * InvertAndStrip, depending on the theme. IsEnabled raises change notifications, while Type and
 * OnClickedAction are plain members that callers set.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.WirelessChargingPlate.Models;

namespace Nokia.DeviceHub.WirelessChargingPlate.ViewModels
{
    public class ImageButtonData : NotifyPropertyChanged
    {
        #region Constructor

        public ImageButtonData(IAppNotifications appNotifications)
        {
            _appNotifications = appNotifications;
        }

        /// <summary>
        /// This form is used for the add button; it has no notification source, so ProductId
        /// reports "0".
        /// </summary>
        public ImageButtonData()
        {
            this.Type = ImageButtonType.Default;
        }

        #endregion

        #region Public interfaces
        public ImageButtonType Type { get; set; }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public BitmapImage IconImage
        {
            get
            {
                // Default buttons need no fetch; each get returns a fresh image backed by the
                // light or dark asset.
                if (Type == ImageButtonType.Default)
                {
                    var uri = Helper.IsLightTheme ? AddIconLightUri : AddIconUri;

                    return new BitmapImage(new Uri(uri, UriKind.Relative))
                    {
                        CreateOptions = BitmapCreateOptions.BackgroundCreation
                    };
                }

                // Each get of a non-default icon creates a new image and starts a new fetch. The
                // caller gets the empty image right away, and it fills in when SetSource runs
                // later.
                var image = new BitmapImage { DecodePixelHeight = Height, DecodePixelWidth = Width };
                Helper.GuiAsync(async () =>
                {
                    // Any failure while fetching, decoding or re-encoding is swallowed, which
                    // leaves the returned image empty.
                    try
                    {
                        using (var stream = await NotificationApps.GetBitmapStream(_appNotifications.ProductID))
                        {
                            var src = new BitmapImage()
                            {
                                DecodePixelHeight = Height,
                                DecodePixelWidth = Width
                            };
                            src.SetSource(stream.AsStreamForRead());

                            var convertedImage = Helper.IsLightTheme ? InvertAndStrip(src) : Strip(src);
                            // The recolored bitmap is re-encoded as a quality-100 JPEG into a
                            // MemoryStream because BitmapImage takes its content from a stream.
                            using (var finalResult = new MemoryStream())
                            {
                                convertedImage.SaveJpeg(finalResult, Height, Width, 0, 100);
                                finalResult.Seek(0, SeekOrigin.Begin);
                                image.SetSource(finalResult);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //ignore failures
                    }
                });
                return image;
            }
        }

        public WriteableBitmap Strip(BitmapImage image)
        {
            var result = new WriteableBitmap(image);
            var pixels = result.Pixels;
            

            // In the premultiplied ARGB Pixels array, -1 is opaque white (0xFFFFFFFF) and 0 is
            // fully transparent. If neither value appears, the bitmap is returned untouched.
            var nonTransparentPixelExist = pixels.Any(pixel => pixel == -1 || pixel == 0);
            if (!nonTransparentPixelExist)
            {
                return result;
            }

            // Every other pixel is cleared to transparent; for example, opaque red 0xFFFF0000
            // becomes 0. Only the white and transparent pixels are left.
            for (var index = 0; index < pixels.Length; ++index)
            {
                var pixelValue = result.Pixels[index];
                if (pixelValue != -1 && pixelValue != 0)
                {
                    result.Pixels[index] = 0;
                }
            }

            result.Invalidate();

            
            return result;
        }

        public WriteableBitmap InvertAndStrip(BitmapImage image)
        {
            var result = new WriteableBitmap(image);
            var pixels = result.Pixels;

            // The same early return as Strip: without any -1 or 0 pixel, no recoloring happens.
            var nonTransparentPixelExist = pixels.Any(pixel => pixel == -1 || pixel == 0);
            if (!nonTransparentPixelExist)
            {
                return result;
            }

            for (var index = 0; index < pixels.Length; ++index)
            {
                var pixelValue = result.Pixels[index];
                if (pixelValue == -1 || pixelValue == 0)
                {
                    // Inverting all four bytes swaps the two kept values: -1 (0xFFFFFFFF) becomes
                    // 0, and 0 becomes -1.
                    var bytes = BitConverter.GetBytes(pixelValue);
                    bytes[0] = (byte)(255 - bytes[0]);
                    bytes[1] = (byte)(255 - bytes[1]);
                    bytes[2] = (byte)(255 - bytes[2]);
                    bytes[3] = (byte)(255 - bytes[3]);
                    result.Pixels[index] = BitConverter.ToInt32(bytes, 0);
                }
                else
                {
                    // All other pixels become opaque white, so the result is the exact complement
                    // of what Strip would produce for the same image.
                    result.Pixels[index] = unchecked((int)0xFFFFFFFF);
                }
            }

            result.Invalidate();

            return result;
        }
        #endregion

        #region Public Members
        /// <summary>
        /// This is a public field rather than a property, so assigning it raises no change
        /// notification.
        /// </summary>
        public Action OnClickedAction;
        #endregion

        #region Private Members
        private readonly IAppNotifications _appNotifications;
        private bool _isEnabled;
        public string ProductId
        {
            get
            {
                // Without a notification source, the id falls back to the string "0".
                return _appNotifications != null ? _appNotifications.ProductID : "0";
            }
        }

        /// <summary>
        /// Icon size in pixels, used both to decode the fetched bitmap and for the JPEG re-encode.
        /// </summary>
        private const int Height = 80;
        private const int Width = 80;
        private const string AddIconUri = "/Assets/Icons/appbar.add.rest.png";
        private const string AddIconLightUri = "/Assets/Icons/appbar.add.rest.light.png";
        #endregion
    }
}
