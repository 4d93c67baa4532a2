/*
 * Declares an empty abstract base type: MusicPageBase closed over DownloadViewModel.
 */
using Nokia.Entertainment.Music.Client.ViewModels.Downloads;

namespace Nokia.Entertainment.Music.Client.Views.Downloads
{
    internal abstract class DownloadTypeDef : MusicPageBase<DownloadViewModel>
    {
    }
}
