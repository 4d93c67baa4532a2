// Stand-in for Silverlight's System.Windows.Media.Imaging.DownloadProgressEventArgs.
namespace System.Windows.Media.Imaging
{
    public sealed class DownloadProgressEventArgs : EventArgs
    {
        public int Progress { get; internal set; }
    }
}
