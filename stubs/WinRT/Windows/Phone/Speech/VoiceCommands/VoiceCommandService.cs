// Stand-in for Windows.Phone.Speech.VoiceCommands.VoiceCommandService (Windows Phone 8): installs the app's voice
// command sets from its voice command definition file. There is no speech engine here: the file (ms-appx:/// = the
// program folder) is read and its command set names are kept; a spoken command reaches an app as the navigation
// its definition names, which the launcher's `open` command gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Windows.Foundation;

namespace Windows.Phone.Speech.VoiceCommands
{
    public static class VoiceCommandService
    {
        private static readonly List<string> Installed = new List<string>();

        /// <summary>Names of the command sets installed so far.</summary>
        public static IReadOnlyList<string> InstalledCommandSets
        {
            get
            {
                lock (Installed)
                {
                    return Installed.ToList();
                }
            }
        }

        public static IAsyncAction InstallCommandSetsFromFileAsync(Uri file)
        {
            return Task.Run(() =>
            {
                string path = file.IsAbsoluteUri && file.Scheme == "ms-appx"
                    ? Path.Combine(AppContext.BaseDirectory, Uri.UnescapeDataString(file.AbsolutePath).TrimStart('/'))
                    : file.LocalPath;
                var document = XDocument.Load(path);
                var names = document.Descendants().Where(e => e.Name.LocalName == "CommandSet")
                    .Select(e => (string)e.Attribute("Name") ?? string.Empty).ToList();
                lock (Installed)
                {
                    Installed.AddRange(names.Where(n => !Installed.Contains(n)));
                }

                Console.WriteLine("[voice] installed command sets: " + string.Join(", ", names));
            }).AsAsyncAction();
        }
    }
}
