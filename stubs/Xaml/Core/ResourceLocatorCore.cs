// Stand-in support: the static face both hosts' ResourceLocator share (ResourceLocator.Open(uri), .ReadText, .SearchRoots...):
// one ResourceFinder per host, made from what the host class says (its application, its own URI schemes).
using System;
using System.Collections.Generic;
using System.IO;

namespace StandIn.Xaml.Core
{
    public abstract class ResourceLocatorCore<THost> where THost : ResourceLocatorCore<THost>, new()
    {
        private static readonly ResourceFinder Files = CreateFinder();

        /// <summary>The folder of the build output that holds shipped files as Content/&lt;Assembly&gt;/&lt;Path&gt;.</summary>
        public const string ContentFolder = ResourceFinder.ContentFolder;

        /// <summary>Extra folders searched (as Folder/Assembly/Path and Folder/Path), e.g. a part's src folder.</summary>
        public static List<string> SearchRoots => Files.SearchRoots;

        /// <summary>The running application, whose assembly "/Path" URIs without ";component" name.</summary>
        protected abstract object CurrentApplication();

        /// <summary>The file a URI of the host's own schemes names (ms-appdata); null for the shared forms.</summary>
        protected virtual string HostFile(Uri uri) => null;

        private static ResourceFinder CreateFinder()
        {
            var host = new THost();
            return new ResourceFinder(host.CurrentApplication, host.HostFile);
        }

        public static bool Exists(Uri uri) => Files.Exists(uri);

        public static Stream Open(Uri uri) => Files.Open(uri);

        public static string ReadText(Uri uri) => Files.ReadText(uri);

        public static string ContentTypeOf(Uri uri) => Files.ContentTypeOf(uri);

        /// <summary>Splits a resource URI into its assembly name (the application's when not given) and path.</summary>
        public static (string assembly, string path) Split(Uri uri) => Files.Split(uri);

        /// <summary>Finds root/relative ignoring letter case in each segment; null when absent.</summary>
        public static string ResolveCaseInsensitive(string root, string relative) => ResourceFinder.ResolveCaseInsensitive(root, relative);
    }
}
