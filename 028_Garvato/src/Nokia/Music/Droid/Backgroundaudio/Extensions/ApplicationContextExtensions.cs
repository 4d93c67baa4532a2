using Android.Content;
using Android.OS;
using Nokia.Music.Features.SoftwareUpdate;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Strings;
using Java.IO;

namespace Nokia.Music.Droid.Backgroundaudio.Extensions
{
    public static class ApplicationContextExtensions
    {
        /// <summary>
        /// builds the full path of a file inside the app sandbox, unless the file name already is a full path
        /// </summary>
        /// <returns>the full file path</returns>
        public static string CreateFullFilePathFromFileName(this Context context, string fileName)
        {
            // A name that already contains the external storage root or the app files root counts
            // as a full path and is returned unchanged. Any other name is joined under the version
            // folder, or directly under FilesDir when IsOffline matches.
            return fileName.Contains(Environment.ExternalStorageDirectory.AbsolutePath) ||
                   fileName.Contains(context.FilesDir.AbsolutePath)
                ? fileName
                : GetVersionFilePath(context, IsOffline(fileName)) + File.Separator + fileName;
        }

        /// <summary>
        /// Generates the data version directory filepath. This is the data directory that's versioned.
        /// When a new version of the data file format is rolled out, we will simply move the old version's data
        /// to this directory. This is used to know where to place new files on the file system.
        /// </summary>
        /// <param name="context">The Android context</param>
        /// <param name="isForOffline">Defines whether the path is requested for offline usage(MediaStorage, TempArtwork, TempTracks) or not</param>
        /// <returns>The full directory path for the new data version.</returns>
        public static string GetVersionFilePath(this Context context, bool isForOffline = false)
        {
            // Offline data sits directly in FilesDir, and everything else sits one level down in
            // the version folder. FilesDir is a Java File, so its path is turned into a string by
            // the concatenation.
            return context.FilesDir + (isForOffline ? "" : File.Separator + DataUpgradeSettings.DataVersionFolder);
        }

        /// <summary>
        /// Checks if the file is offline file
        /// </summary>
        /// <param name="fileName">the file name</param>
        /// <returns>Returns whether file is offline or not</returns>
        private static bool IsOffline(string fileName)
        {
            // Each check is a plain substring match on the folder name with its trailing slash. A
            // name that has the folder name but no slash after it does not count as offline.
            if (fileName.Contains("OfflineArtwork/")
                || fileName.Contains("TempArtworkDownload/")
                || fileName.Contains("TempTrackPlayback/")
                || fileName.Contains("TempTrackDownload/")
                || fileName.Contains("OfflineTracks/"))
            {
                return true;
            }
            return false;
        }
    }
}
