/*
 * Read-only interface with one string setting, PlayMe; implementers supply just a getter.
 */
namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    public interface ISurveysSettings
    {
        string PlayMe{get;}
    }
}
