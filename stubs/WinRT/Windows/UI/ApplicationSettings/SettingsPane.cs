// Stand-in for Windows.UI.ApplicationSettings.SettingsPane (Windows Runtime): the Settings charm. Show
// asks the app for its commands and keeps the pane open (the launcher's `show` lists the commands and
// `tap LABEL` runs one, which closes the pane, as Windows does).
using System.Collections.Generic;
using Windows.Foundation;

namespace Windows.UI.ApplicationSettings
{
    public sealed class SettingsPane
    {
        private static readonly SettingsPane Instance = new SettingsPane();

        private SettingsPane()
        {
        }

        public event TypedEventHandler<SettingsPane, SettingsPaneCommandsRequestedEventArgs> CommandsRequested;

        /// <summary>Host hook: the commands of the open pane, or null when it is closed.</summary>
        public static IReadOnlyList<SettingsCommand> OpenCommands { get; private set; }

        public static SettingsPane GetForCurrentView()
        {
            return Instance;
        }

        public static void Show()
        {
            var request = new SettingsPaneCommandsRequest();
            var handler = Instance.CommandsRequested;
            if (handler != null)
            {
                handler(Instance, new SettingsPaneCommandsRequestedEventArgs(request));
            }

            OpenCommands = new List<SettingsCommand>(request.ApplicationCommands);
        }

        /// <summary>Host hook: runs a command of the open pane and closes it.</summary>
        public static void Invoke(SettingsCommand command)
        {
            OpenCommands = null;
            if (command.Invoked != null)
            {
                command.Invoked(command);
            }
        }

        /// <summary>Host hook: closes the pane without running a command.</summary>
        public static void Close()
        {
            OpenCommands = null;
        }
    }
}
