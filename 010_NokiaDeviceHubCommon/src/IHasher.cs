/*
 * Contract for turning a string into a hash string.
 */
namespace Nokia.DeviceHub.Common
{
    public interface IHasher
    {
        string ComputeHash(string hashable);
    }
}
