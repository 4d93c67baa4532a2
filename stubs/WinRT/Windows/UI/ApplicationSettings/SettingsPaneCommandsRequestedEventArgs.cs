// Stand-in for Windows.UI.ApplicationSettings.SettingsPaneCommandsRequestedEventArgs (Windows Runtime).
namespace Windows.UI.ApplicationSettings
{
    public sealed class SettingsPaneCommandsRequestedEventArgs
    {
        internal SettingsPaneCommandsRequestedEventArgs(SettingsPaneCommandsRequest request)
        {
            this.Request = request;
        }

        public SettingsPaneCommandsRequest Request { get; private set; }
    }
}
