/*
 * Supplies an email and a registration key, and returns a bool from Initialize.
 */
namespace GarvaTo.Features.Playback
{
    public interface IMediaPlayerInitialize
    {
        string Email { get; }
        string RegistrationKey { get; }
        bool Initialize();
    }
}
