/*
 * Read-only interface with one string setting, AuthenticatedPush; implementers supply just a
 * getter.
 */
namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    public interface INotificationsSettings
    {
        string AuthenticatedPush{get;}
    }
}
