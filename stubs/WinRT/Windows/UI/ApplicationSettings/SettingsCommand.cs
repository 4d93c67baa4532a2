// Stand-in for Windows.UI.ApplicationSettings.SettingsCommand (Windows Runtime).
using Windows.UI.Popups;

namespace Windows.UI.ApplicationSettings
{
    public sealed class SettingsCommand : IUICommand
    {
        public SettingsCommand(object settingsCommandId, string label, UICommandInvokedHandler handler)
        {
            this.Id = settingsCommandId;
            this.Label = label;
            this.Invoked = handler;
        }

        public object Id { get; set; }

        public string Label { get; set; }

        public UICommandInvokedHandler Invoked { get; set; }
    }
}
