namespace Nokia.DeviceHub.ContentProviders
{
    /// <summary>
    /// Interface for showing/hiding system tray.
    /// </summary>
    public interface IShowSystemTray
    {
        bool IsSystemTrayVisible { get; set; }
    }
}
