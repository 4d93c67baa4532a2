// Stand-in for Windows.System.Launcher (Windows Runtime). No other apps or browser run here: a
// launched URI is written to standard error as "[launcher] <uri>", kept in Launched, and reported
// to the host through UriLaunched; the launch counts as handled.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.System
{
    public static class Launcher
    {
        private static readonly List<Uri> launched = new List<Uri>();

        /// <summary>Host hook: raised for every URI the app launches.</summary>
        public static event EventHandler<Uri> UriLaunched;

        /// <summary>The URIs launched so far, oldest first.</summary>
        public static IReadOnlyList<Uri> Launched
        {
            get { lock (launched) { return launched.ToArray(); } }
        }

        public static IAsyncOperation<bool> LaunchUriAsync(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            lock (launched)
            {
                launched.Add(uri);
            }

            Console.Error.WriteLine("[launcher] " + uri.OriginalString);
            var handler = UriLaunched;
            if (handler != null)
            {
                handler(null, uri);
            }

            return AsyncInfo.Run(token => Task.FromResult(true));
        }
    }
}
