// Stand-in for java.io.File over the .NET file system.
using System.IO;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public static readonly string Separator = "/";

        public File(string path)
        {
            Path = path;
        }

        public File(File dir, string name)
        {
            Path = System.IO.Path.Combine(dir.Path, name);
        }

        public File(string dir, string name)
        {
            Path = System.IO.Path.Combine(dir, name);
        }

        public string Path { get; private set; }

        public string AbsolutePath
        {
            get { return System.IO.Path.GetFullPath(Path); }
        }

        public string CanonicalPath
        {
            get { return System.IO.Path.GetFullPath(Path); }
        }

        public string Name
        {
            get { return System.IO.Path.GetFileName(Path); }
        }

        public string Parent
        {
            get { return System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)); }
        }

        public bool Exists()
        {
            return System.IO.File.Exists(Path) || Directory.Exists(Path);
        }

        public bool IsDirectory
        {
            get { return Directory.Exists(Path); }
        }

        public long Length()
        {
            return System.IO.File.Exists(Path) ? new FileInfo(Path).Length : 0;
        }

        public bool Mkdirs()
        {
            if (Directory.Exists(Path)) return false;
            Directory.CreateDirectory(Path);
            return true;
        }

        public bool Delete()
        {
            if (System.IO.File.Exists(Path))
            {
                System.IO.File.Delete(Path);
                return true;
            }
            if (Directory.Exists(Path))
            {
                Directory.Delete(Path, false);
                return true;
            }
            return false;
        }

        public File[] ListFiles()
        {
            if (!Directory.Exists(Path)) return null;
            var entries = Directory.GetFileSystemEntries(Path);
            var files = new File[entries.Length];
            for (int i = 0; i < entries.Length; i++) files[i] = new File(entries[i]);
            return files;
        }

        public long FreeSpace
        {
            get { return new DriveInfo(System.IO.Path.GetPathRoot(System.IO.Path.GetFullPath(Path))).AvailableFreeSpace; }
        }

        public long UsableSpace
        {
            get { return FreeSpace; }
        }

        public override string ToString()
        {
            return Path;
        }
    }
}
