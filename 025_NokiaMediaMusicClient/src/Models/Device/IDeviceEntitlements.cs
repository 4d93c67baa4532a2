using System;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Private.Types.Devices;

namespace Nokia.Media.MusicClient.Models.Device
{
    using System.Net;

    /// <summary>
    /// Entitlements stays null until IsInitialised is true, so callers must check IsInitialised
    /// first.
    /// </summary>
    public interface IDeviceEntitlements
    {
        /// <summary>
        /// Notifies on change in device entitlements or configuration
        /// </summary>
        event EventHandler DeviceConfigurationChanged;

        /// <summary>
        /// The latest device entilements if it is initialised otherwise null
        /// </summary>
        IDeviceEntitlementsDto Entitlements { get; }

        /// <summary>
        /// Whether the configuration data has been loaded or not
        /// </summary>
        bool IsInitialised { get; }

        /// <summary>
        /// Whether device is registered or unregistered for Nokia Music
        /// Unlimited services.
        /// </summary>
        DeviceStatus Status { get; }

        /// <summary>
        /// Useful for understanding HTTP status code if an unexpected service failure occurred
        /// </summary>
        HttpStatusCode? LastKnownHttpStatus { get; }

        /// <summary>
        /// Clear the data and in Isolated Storage
        /// </summary>
        /// <param name="clearIsolatedStorage">Indicates whether to clear data from isolated storage</param>
        void Clear(Boolean clearIsolatedStorage = true);

        /// <summary>
        /// Perform any tasks to ready the instance
        /// </summary>
        void Initialise();

        /// <summary>
        /// Prompty a MQS sync for device entitlements, optionally removing persisted state etc. and in future maybe also updating subscriptions
        /// </summary>
        /// <param name="clearIsolatedStorage">Whether or not to clear the device services settings in isolated storage before reloading them</param>
        /// <param name="subscriptions">Most current subscriptions data</param>
        /// <returns>Whether or not the refresh was performed - e.g. only if there is a network connection</returns>
        Task Refresh(Boolean clearIsolatedStorage = true, IUserSubscriptions subscriptions = null);

        /// <summary>
        /// Called in the unlikely event that an the device services call fails with HTTP 400 for a registered device; this normally only occurs during A/B testing of NMU with MoH users
        /// </summary>
        void SetDeviceRegistered();
    }

    /// <summary>
    /// A snapshot of what the device may do with the unlimited subscription. HasChangedRelativeTo
    /// compares two snapshots to decide whether a change must be raised.
    /// </summary>
    public interface IDeviceEntitlementsDto
    {
        /// <summary>
        /// NMU activation is available with support determined for each region.  In the markets where Nokia Music Unlimited is not announced or
        /// in supported markets when the NMU service is "turned off" by IT, this value will be false.  Activation may also be false
        /// if the device has insufficient musi services to be able to activate nmu. 
        /// </summary>
        Boolean CanActivateNmu { get; }

        /// <summary>
        /// Indicates if this device can register for Nokia Music Unlimited services based on information
        /// returned from Device Management service.  
        /// This means that this is a "Mango" device and can activate (register) for Nokia Music Unlimited services.  
        /// Users must sign-in with a Nokia account to activate and also accept a prompt to opt in to activation.  
        /// If the device is unknown to our database by IMEI then this value will be false.  This service should not be confused
        /// with the Music Subscription status, which is fetched by and held by account.  This value is part of the configuration that
        /// is fetched at startup.
        /// </summary>
        Boolean CanRegister { get; }

        /// <summary>
        /// The device IMEI
        /// </summary>
        String Imei { get; }

        /// <summary>
        /// Nokia Music Unlimited can be activated once by each device.  This flag indicates that this device has
        /// already been activated at some point in the past.
        /// </summary>
        Boolean IsARegisteredDevice { get; }

        /// <summary>
        /// Devices with the IMEI prefix of ~44920~ are considered CWM (Nokia Collects With Music) forever,
        /// meaning that Nokia Music Unlimited can not be enabled.
        /// </summary>
        Boolean IsCwmDevice { get; }
        
        /// <summary>
        /// NMU only features should be enabled if the DMS config (QALicence) yields CanActivateNmu or the device
        /// is a registered device (i.e. there is no need to display any MusicQs checks for configuration)
        /// </summary>
        Boolean ShouldNmuOnlyFeaturesBeEnabled { get; }

        /// <summary>
        /// Territory that is served by device purchasing
        /// </summary>
        String Territory { get; }

        /// <summary>
        /// Compares the habitation state of another device compared with the present instance,
        /// </summary>
        /// <param name="deviceEntitlementsDto">The device entitlements to compare against</param>
        /// <returns>Whether or not the state has changed</returns>
        bool HasChangedRelativeTo(IDeviceEntitlementsDto deviceEntitlementsDto);
    }
}
