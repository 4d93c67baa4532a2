namespace GarvaTo.Features
{
    /// <summary>
    /// Restricted is zero, so a default value means location is not allowed.
    /// </summary>
    public enum DeviceLocationAuthorisationEnum
    {
        Restricted,
        Authorized
    }
}
