// Stand-in support: finds the files a "/Assembly;component/Path" or "/Path" URI names: files shipped next to the build output
// (Content/Assembly/Path, Assembly/Path or Path, any letter case, as the phone's file system ignores case), embedded resources,
// extra search roots (the shared StandIn.Xaml.Core.ResourceLocatorCore); and resources inside a zip package.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Resources;
using StandIn.Xaml.Core;

namespace StandIn.WindowsPhone
{
    public sealed class ResourceLocator : ResourceLocatorCore<ResourceLocator>
    {
        protected override object CurrentApplication() => Application.Current;

        public static StreamResourceInfo OpenFromZip(StreamResourceInfo zip, Uri uri)
        {
            if (zip?.Stream == null) return null;
            var archive = new ZipArchive(zip.Stream, ZipArchiveMode.Read, leaveOpen: true);
            string wanted = uri.OriginalString.TrimStart('/').Replace('\\', '/');
            var entry = archive.Entries.FirstOrDefault(e => string.Equals(e.FullName, wanted, StringComparison.OrdinalIgnoreCase));
            if (entry == null) return null;
            var copy = new MemoryStream();
            using (var s = entry.Open()) s.CopyTo(copy);
            copy.Position = 0;
            return new StreamResourceInfo(copy, ContentTypeOf(uri));
        }
    }
}
