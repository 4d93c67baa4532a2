/*
 * Exposes a single flag telling callers whether mix sharing is enabled.
 */
namespace GarvaTo.Features.Sharing
{
    public interface IShareEnabledModel
    {
        bool MixShareEnabled { get; }
    }
}
