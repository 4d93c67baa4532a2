/*
 * Declares one asynchronous call that builds a packshot background stream from an image URI, both
 * screen sizes and the current resolution.
 */
using Nokia.Utilities.UI.Resolution;
using System.IO;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Nokia.Media.MusicClient.Models.Imaging
{
    public interface IImageProcessor
    {
        Task<Stream> TryGeneratePackshotBackgroundAsync(string inputImageUri, Size logicalScreenSize, Size actualScreenSize, ScreenResolution currentResolution);
    }
}
