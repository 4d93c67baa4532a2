/*
 * Base for file helpers that resolve file names to full paths through a Context extension and
 * share one static lock. Subclasses build their work on Delete, Exists and the path helpers.
 */
namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
	using System.IO;
	using Android.Content;
	using Android.OS;
	using Extensions;

	/// <summary>
	/// A base class for common file related operations.
	/// </summary>
	public class AndroidFileIOBase
	{
		private readonly Context _applicationContext;

		/// <summary>
		/// Static, so every instance of every subclass locks on the same object.
		/// </summary>
		protected static readonly object SerializeLock = new object();

		protected AndroidFileIOBase(Context context)
		{
			_applicationContext = context;
		}

		protected void Delete(string filename)
		{
			var path = CreateFullFilePathFromFileName(filename);

			// Existence is checked outside the lock, so only the delete itself is serialised with
			// other users of SerializeLock.
			if (File.Exists(path))
			{
                lock (SerializeLock)
                {
                    File.Delete(path);
                }
			}
		}

		protected bool Exists(string filename)
		{
            var path = CreateFullFilePathFromFileName(filename);
            return File.Exists(path);
		}

		protected string CreateFullFilePathFromFileName(
			string filename,
			bool includeVersion = true)
		{
			return _applicationContext.CreateFullFilePathFromFileName(
				filename, includeVersion);
		}

		protected string GetVersionFilePath()
		{
			return _applicationContext.GetVersionFilePath(false);
		}

        /// <summary>
        /// A plain substring test. It is true when the path contains either the external storage
        /// root or the app's files directory anywhere in it, and a null path throws.
        /// </summary>
        public bool IsLocalPath(string path)
        {
            return path.Contains(Environment.ExternalStorageDirectory.AbsolutePath) ||
                   path.Contains(_applicationContext.FilesDir.AbsolutePath);
        }
    }
}
