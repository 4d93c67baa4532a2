/*
 * Turns bare file names into absolute paths in the app's files directory. Names that contain an
 * offline or temporary media folder go directly under it, all other names go under a data version
 * subfolder, and names that already hold a storage root path pass through unchanged.
 */
using System;
using Android.Content;
using Android.OS;
using GarvaTo.Features.SoftwareUpdate;

namespace GarvaTo.Droid.BackgroundAudio.Extensions
{
    public static class ApplicationContextExtensions
    {
        public static string CreateFullFilePathFromFileName(this Context context, string fileName, bool includeVersion = true)
        {
            //check for removable disk legacy paths
            if (fileName.Contains(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath) || fileName.Contains(context.FilesDir.AbsolutePath))
            {
                return fileName;
            }

            // Example: "OfflineTracks/a.mp3" gives FilesDir/OfflineTracks/a.mp3, while "a.json"
            // gives FilesDir/DataVersionFolder/a.json; with includeVersion false, both skip the
            // version folder.
            return (includeVersion ? GetVersionFilePath(context, IsOffline(fileName)) : context.FilesDir.AbsolutePath) + Java.IO.File.Separator + fileName;
        }

        public static string GetVersionFilePath(this Context context, bool isForOffline = false)
        {
            return context.FilesDir
                    + (isForOffline ? "" : Java.IO.File.Separator + DataUpgradeSettings.DataVersionFolder);
        }

        private static bool IsOffline(string fileName)
        {
            if (fileName.Contains("OfflineArtwork/") || fileName.Contains("TempArtworkDownload/") ||
                fileName.Contains("TempTrackPlayback/") || fileName.Contains("TempTrackDownload/") ||
                fileName.Contains("OfflineTracks/"))
                return true;

            return false;
        }
    }
}
