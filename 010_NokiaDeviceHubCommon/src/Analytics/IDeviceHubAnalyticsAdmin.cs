namespace Nokia.DeviceHub.Common.Analytics
{
    /// <summary>
    /// The analytics object the app holds: logging plus the lifecycle calls the App makes.
    /// </summary>
    public interface IDeviceHubAnalyticsAdmin : IDeviceHubAnalytics, IDeviceHubAnalyticsConfigure
    {
    }
}
