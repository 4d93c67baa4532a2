/*
 * Holds two shared flags that ClientSharedSettingsProvider reads from and writes back to its
 * settings file.
 */
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.Models
{
    public class ClientSharedSettings
    {
        public bool LocationPermitted { get; set; }

        public bool SecondaryRecordingLevel { get; set; }
    }
}
