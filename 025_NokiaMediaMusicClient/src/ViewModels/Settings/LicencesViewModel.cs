/*
 * Loads licence texts from application resources into Licences, keyed by the heading shown for
 * each.
 */
using System;
using System.Collections.Generic;
using Nokia.Utilities.IO;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone.Input;

namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    public class LicencesViewModel : MusicViewModelBase
    {
        private readonly Dictionary<string, string> _filePaths = new Dictionary<string, string>
        {
            {"OPEN SOURCE SOFTWARE", @"Resources/Licences/OpenSource.licence"}
        };

        public LicencesViewModel()
        {
            Licences = new Dictionary<string, string>();
            foreach (var pair in _filePaths)
            {
                try
                {
                    // The relative path is resolved against the application package. A missing
                    // resource or a failed read is logged, and that heading is left out of
                    // Licences, so construction still completes.
                    var content = System.Windows.Application.GetResourceStream(new Uri(pair.Value, UriKind.Relative)).Stream.AsString();
                    Licences.Add(pair.Key, content);
                }
                catch (Exception e)
                {
                    Logger.Error(this, "Exception when reading license file {0}: {1}", pair, e);
                }
            }
        }

        public Dictionary<string, string> Licences { get; private set; }
    }
}
