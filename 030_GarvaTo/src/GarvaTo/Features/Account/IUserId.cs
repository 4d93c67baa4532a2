/*
 * Exposes a string user identifier; IAccountInfo inherits it.
 */
namespace GarvaTo.Features.Account
{
    public interface IUserId
    {
        string Id { get; }
    }
}
