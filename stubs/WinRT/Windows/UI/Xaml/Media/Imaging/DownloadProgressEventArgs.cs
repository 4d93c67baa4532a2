// Stand-in for Windows.UI.Xaml.Media.Imaging.DownloadProgressEventArgs. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media.Imaging
{
    public sealed class DownloadProgressEventArgs : EventArgs
    {
        public int Progress { get; internal set; }
    }
}
