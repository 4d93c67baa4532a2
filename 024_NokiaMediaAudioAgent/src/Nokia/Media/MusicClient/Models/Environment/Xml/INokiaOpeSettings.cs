/*
 * Read-only interface with two string settings, Environment and ServiceId, each exposing only a
 * getter.
 */
namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    public interface INokiaOpeSettings
    {
        string Environment{get;}
        string ServiceId{get;}
    }
}
