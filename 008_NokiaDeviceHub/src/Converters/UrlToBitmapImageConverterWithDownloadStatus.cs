using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Nokia.DeviceHub.Utils;

namespace Nokia.DeviceHub.Converters
{
    /// <summary>
    /// Turns an image address (app icons of the app highlights) into an image whose download is tracked by
    /// the shared DownloadStatus, so a page can show progress while icons load.
    /// </summary>
    public class UrlToBitmapImageConverterWithDownloadStatus : IValueConverter
    {
        private static readonly IImageDownloadStatus downloadStatus = new ImageDownloadStatus();

        public static IImageDownloadStatus DownloadStatus
        {
            get { return downloadStatus; }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Uri uri = value as Uri;
            string text = value as string;
            if (uri == null && !string.IsNullOrWhiteSpace(text))
            {
                Uri.TryCreate(text, UriKind.RelativeOrAbsolute, out uri);
            }
            if (uri == null)
            {
                return null;
            }
            var image = new BitmapImage(uri);
            downloadStatus.TrackDownload(image);
            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
