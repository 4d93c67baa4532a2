// Stand-in for android.content.res.AssetManager: the app's Assets folder shipped next to its resources.
using System.IO;
using System.Linq;

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object
    {
        public static string AssetDirectory { get; set; }

        private static string PathOf(string fileName)
        {
            return AssetDirectory == null ? null : Path.Combine(AssetDirectory, fileName.Replace('/', Path.DirectorySeparatorChar));
        }

        public Stream Open(string fileName)
        {
            var path = PathOf(fileName);
            if (path == null || !File.Exists(path)) throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(path);
        }

        public bool Exists(string fileName)
        {
            var path = PathOf(fileName);
            return path != null && File.Exists(path);
        }

        public string[] List(string path)
        {
            var full = PathOf(path);
            return full != null && Directory.Exists(full) ? Directory.GetFileSystemEntries(full).Select(Path.GetFileName).ToArray() : new string[0];
        }
    }
}
