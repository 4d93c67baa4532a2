/*
 * Read-only interface with one string setting, BaseUrl; implementers supply just a getter.
 */
namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    public interface IVcdnSettings
    {
        string BaseUrl{get;}
    }
}
