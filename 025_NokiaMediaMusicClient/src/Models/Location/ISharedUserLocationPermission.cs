/*
 * Holds a single readable and writable flag for the user's location permission.
 */
namespace Nokia.Media.MusicClient.Models.Location
{
    public interface ISharedUserLocationPermission
    {
        bool UserPermissionGranted { get; set; }
    }
}
