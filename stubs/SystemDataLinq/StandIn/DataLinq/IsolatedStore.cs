// Part of the LINQ to SQL stand-in (no counterpart on the phone): where "isostore:/" files live - the folder of the
// BCL's isolated store for this application, the same one IsolatedStorageFile.GetUserStoreForApplication() uses.
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;

namespace StandIn.DataLinq
{
    internal static class IsolatedStore
    {
        private static string _root;

        public static string Root
        {
            get
            {
                if (_root == null)
                {
                    using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        var property = typeof(IsolatedStorageFile).GetProperty("RootDirectory", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                        _root = property != null ? (string)property.GetValue(store) : Path.Combine(AppContext.BaseDirectory, "IsolatedStore");
                    }
                }

                return _root;
            }
        }

        /// <summary>The file path of a connection string such as <c>isostore:/name.sdf</c> or <c>Data Source='isostore:/name.sdf'</c>.</summary>
        public static string PathOf(string connection)
        {
            var text = connection ?? string.Empty;
            foreach (var part in text.Split(';'))
            {
                var pair = part.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    text = pair[1].Trim().Trim('\'', '"');
                }
            }

            if (text.StartsWith("isostore:", StringComparison.OrdinalIgnoreCase))
            {
                return Path.Combine(Root, text.Substring("isostore:".Length).TrimStart('/', '\\'));
            }

            if (text.StartsWith("appdata:", StringComparison.OrdinalIgnoreCase))
            {
                return Path.Combine(AppContext.BaseDirectory, text.Substring("appdata:".Length).TrimStart('/', '\\'));
            }

            return Path.IsPathRooted(text) ? text : Path.Combine(Root, text);
        }
    }
}
