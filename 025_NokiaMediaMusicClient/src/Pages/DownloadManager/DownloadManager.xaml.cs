/*
 * Code-behind for the download manager page, whose constructor only builds the layout declared in
 * the page's XAML.
 */
using System.Windows.Controls;
using Nokia.Media.MusicClient.Pages.DownloadManager;

namespace Nokia.Media.MusicClient.Pages.DownloadManager
{
    using System.Windows;

    [CoverageExcludeAttribute]
    public partial class DownloadManager
    {
        public DownloadManager()
        {
            InitializeComponent();
        }
    }
}
