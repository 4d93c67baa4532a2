// Stand-in for Windows.UI.ApplicationSettings.SettingsPaneCommandsRequest (Windows Runtime).
using System.Collections.Generic;

namespace Windows.UI.ApplicationSettings
{
    public sealed class SettingsPaneCommandsRequest
    {
        internal SettingsPaneCommandsRequest()
        {
            this.ApplicationCommands = new List<SettingsCommand>();
        }

        public IList<SettingsCommand> ApplicationCommands { get; private set; }
    }
}
