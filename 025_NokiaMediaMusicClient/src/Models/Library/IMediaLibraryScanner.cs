/*
 * Declares a single asynchronous initialisation that reports success as a bool.
 */
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.Library
{
    public interface IMediaLibraryScanner
    {
        Task<bool> Initialise();
    }
}
