/*
 * Base class for Android file helpers. It turns bare file names into full paths through context
 * extensions and serializes deletes with one static lock.
 */
using System;
using Android.Content;
using Android.OS;
using Nokia.Music.Droid.Backgroundaudio.Extensions;

namespace Nokia.Music.Droid.Backgroundaudio.ClientSpecific
{
    public class AndroidFileIOBase
    {
        protected static readonly object SerializeLock = new object();
        private readonly Context _applicationContext;

        protected AndroidFileIOBase(Context context)
        {
            _applicationContext = context;
        }

        protected void Delete(string filename)
        {
            string path = CreateFullFilePathFromFileName(filename);

            // The lock is static, so deletes from every instance and subclass are serialized with
            // any other code that takes SerializeLock. Exists does not take the lock.
            lock (SerializeLock)
            {
                System.IO.File.Delete(path);
            }
        }

        protected bool Exists(string filename)
        {
            string path = CreateFullFilePathFromFileName(filename);
            return System.IO.File.Exists(path);
        }

        protected string CreateFullFilePathFromFileName(string filename)
        {
            return _applicationContext.CreateFullFilePathFromFileName(filename);
        }

        protected string GetVersionFilePath()
        {
            return _applicationContext.GetVersionFilePath(false);
        }

        /// <summary>
        /// This is a substring test: a path counts as local if it contains the external storage
        /// root or the app's files directory anywhere. For example,
        /// "/storage/emulated/0/Music/a.mp3" matches when the root is "/storage/emulated/0". A null
        /// path throws.
        /// </summary>
        public bool IsLocalPath(string path)
        {
            return path.Contains(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath) ||
                   path.Contains(_applicationContext.FilesDir.AbsolutePath);
        }
    }
}
