/*
 * Static helpers that recognise voice-command launches from a page query string, and that install
 * the app's voice command definition file.
 */
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.VoiceCommands
{
    public class VoiceCommandModel
    {
        private const string VoiceCommandKey = "voiceCommandName";

        private const string VoiceCommandPlayMe = "playme";

        private const string VoiceCommandSkip = "skip";

        /// <summary>
        /// Returns true only when the voiceCommandName key holds exactly "playme". The comparison
        /// is case-sensitive, so "PlayMe" gives false, and a null dictionary throws.
        /// </summary>
        public static bool IsPlayMeVoiceCommand(IDictionary<string, string> queryString)
        {
            if (queryString.ContainsKey(VoiceCommandKey) && queryString[VoiceCommandKey] == VoiceCommandPlayMe)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Same test as above, matching the value "skip" instead.
        /// </summary>
        public static bool IsSkipVoiceCommand(IDictionary<string, string> queryString)
        {
            if (queryString.ContainsKey(VoiceCommandKey) && queryString[VoiceCommandKey] == VoiceCommandSkip)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Registers the voice commands for the user
        /// </summary>
        public static void RegisterVoiceCommands()
        {
            try
            {
                // The call is not awaited, so the method returns before installation finishes. The
                // catch swallows any exception raised when the call is made.
                Windows.Phone.Speech.VoiceCommands.VoiceCommandService.InstallCommandSetsFromFileAsync(new System.Uri("ms-appx:///VoiceCommandDefinition.xml", System.UriKind.Absolute));
            }
            catch
            {
                // already installed or one of the commands already exists               
            }
        }
    }
}
