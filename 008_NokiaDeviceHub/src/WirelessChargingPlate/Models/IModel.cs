using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.WirelessChargingPlate.Models
{
  /// <summary>
  /// Interface IModel
  /// </summary>
  public interface IModel
  {
    /// <summary>
    /// Callback run when initialization finishes; it may be null until a caller assigns it.
    /// </summary>
    Action InitializationComplete { get; set; }

    /// <summary>
    /// Gets a value indicating whether this instance is initializing.
    /// </summary>
    /// <value><c>true</c> if this instance is initializing; otherwise, <c>false</c>.</value>
    bool IsInitializing { get; }

   
    /// <summary>
    /// Device used to push notification settings; it may be unavailable before initialization
    /// completes.
    /// </summary>
    INotificationDevice NotificationDevice { get; }

    /// <summary>
    /// Gets or sets the notification app handler.
    /// </summary>
    /// <value>NotificationApps</value>
    NotificationApps NotificationAppHandler { get; set; }

    /// <summary>
    /// Gets the last seen information.
    /// </summary>
    /// <value>The last seen information.</value>
    Tuple<DateTime, System.Device.Location.GeoCoordinate, string> LastSeenInfo { get; }

    /// <summary>
    /// Gets the name of the device.
    /// </summary>
    /// <value>The name of the device.</value>
    string DeviceName { get; }

    /// <summary>
    /// Gets or sets the light brightness.
    /// </summary>
    /// <value>The light brightness.</value>
    int LightBrightness { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is battery notification enabled.
    /// </summary>
    /// <value><c>true</c> if this instance is battery notification enabled; otherwise, <c>false</c>.</value>
    bool IsBatteryNotificationEnabled { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is application notification enabled.
    /// </summary>
    /// <value><c>true</c> if this instance is application notification enabled; otherwise, <c>false</c>.</value>
    bool IsApplicationNotificationEnabled { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is connected.
    /// </summary>
    /// <value><c>true</c> if this instance is connected; otherwise, <c>false</c>.</value>
    bool IsConnected { get; set; }

    /// <summary>
    /// Gets the status.
    /// </summary>
    /// <value>The status.</value>
    AvailabilityStatusType Status { get; }

    /// <summary>
    /// List of apps whose notifications reach the device; use the add, remove and replace methods
    /// so changes go through the model.
    /// </summary>
    IList<IAppNotifications> NotificationApps { get; set; }



    /// <summary>
    /// Gets or sets a value indicating whether night mode is enabled.
    /// </summary>
    /// <value><c>true</c> if night mode is enabled; otherwise, <c>false</c>.</value>
    bool IsNightModeEnabled { get; set; }

      /// <summary>
    /// Gets a value indicating whether this instance is in night mode.
    /// </summary>
    /// <value><c>true</c> if this instance is in night mode; otherwise, <c>false</c>.</value>
    bool IsInNightMode { get; }

    /// <summary>
    /// Gets or sets the start time.
    /// </summary>
    /// <value>The start time.</value>
    DateTime StartTime { get; set; }

    /// <summary>
    /// Gets or sets the end time.
    /// </summary>
    /// <value>The end time.</value>
    DateTime EndTime { get; set; }

    /// <summary>
    /// Raised when a bound property changes, so views can refresh settings without polling.
    /// </summary>
    event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    Task Initialize();

    /// <summary>
    /// Disposes this instance.
    /// </summary>
    void Dispose();

    #region notification application handling

    /// <summary>
    /// Adds the notification application.
    /// </summary>
    /// <param name="notificationApp">The notification application.</param>
    void AddNotificationApp(IAppNotifications notificationApp);

    /// <summary>
    /// Removes the notification application.
    /// </summary>
    /// <param name="notificationApp">The notification application.</param>
    void RemoveNotificationApp(IAppNotifications notificationApp);

    /// <summary>
    /// Replaces the notification application.
    /// </summary>
    /// <param name="newValue">The new value.</param>
    /// <param name="oldValue">The old value.</param>
    void ReplaceNotificationApp(IAppNotifications newValue, IAppNotifications oldValue);

    #endregion
  }
}
