/*
 * Exposes one read-only version string.
 */
namespace Nokia.Media.AudioAgent.Core.Models.Version
{
    public interface IVersionModel
    {
        string Version { get; }
    }
}
