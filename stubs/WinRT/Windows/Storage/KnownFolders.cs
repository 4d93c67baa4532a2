// Stand-in for Windows.Storage.KnownFolders (Windows Runtime): the user's libraries are folders named
// by the environment variables WINRT_MUSIC_LIBRARY and WINRT_PICTURES_LIBRARY, by default MusicLibrary
// and PicturesLibrary under the stand-in's data folder (see ApplicationData).
using System;
using System.IO;

namespace Windows.Storage
{
    public static class KnownFolders
    {
        public static StorageFolder MusicLibrary
        {
            get { return Library("WINRT_MUSIC_LIBRARY", "MusicLibrary"); }
        }

        public static StorageFolder PicturesLibrary
        {
            get { return Library("WINRT_PICTURES_LIBRARY", "PicturesLibrary"); }
        }

        private static StorageFolder Library(string variable, string name)
        {
            string path = Environment.GetEnvironmentVariable(variable);
            if (string.IsNullOrEmpty(path))
            {
                path = global::System.IO.Path.Combine(ApplicationData.Current.RootPath, name);
            }

            return StorageFolder.Ensure(global::System.IO.Path.GetFullPath(path));
        }
    }
}
