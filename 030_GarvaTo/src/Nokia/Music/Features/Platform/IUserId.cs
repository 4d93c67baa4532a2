/*
 * Declares a user identity that is exposed only as a string Id.
 */
namespace Nokia.Music.Features.Platform
{
    public interface IUserId
    {
        string Id { get; }
    }
}
