namespace GarvaTo.Features
{
    /// <summary>
    /// Restricted is zero, so a default value means location is not allowed.
    /// </summary>
    public enum DeviceLocationAuthorisationEnum
    {
        Restricted,
        Authorized,
        // Members the callers name that this enum lacked, added after the existing ones.
        Enabled = Authorized
    }
}
