/*
 * Lets callers read whether the app is foreground, background or updating.
 */
namespace Nokia.DeviceHub.Common
{
    public enum AppState
    {
        Foreground, Background, Updating
    }

    public interface IAppState
    {
        AppState ApplicationState { get; }
    }
}
