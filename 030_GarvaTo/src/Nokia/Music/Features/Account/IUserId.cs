/*
 * Exposes only a user's id string.
 */
namespace Nokia.Music.Features.Account
{
    public interface IUserId
    {
        string Id { get; }
    }
}
