/*
 * Trace hooks with empty bodies; because each carries both Conditional attributes, calls and their
 * argument evaluation compile away unless the caller's build defines DEBUG or DOWNLOAD_DEBUG.
 */
using System.Diagnostics;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
  [CoverageExclude]
  public static class DownloadDebug
  {
    [Conditional("DEBUG")]
    [Conditional("DOWNLOAD_DEBUG")]
    public static void WriteLine(string format, params object[] args)
    {
    }

    /// <summary>
    /// Either defined symbol is enough to keep a call.
    /// </summary>
    [Conditional("DEBUG")]
    [Conditional("DOWNLOAD_DEBUG")]
    public static void WriteLine(IDownload download, string format, params object[] args)
    {
    }

    [Conditional("DEBUG")]
    [Conditional("DOWNLOAD_DEBUG")]
    public static void WriteLine(IDownloadElement downloadelement, string format, params object[] args)
    {
    }
  }
}
