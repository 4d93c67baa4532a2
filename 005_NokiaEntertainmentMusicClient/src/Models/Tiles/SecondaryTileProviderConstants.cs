/*
 * Holds a format string turning one argument into a .png file name.
 */
namespace Nokia.Entertainment.Music.Client.Models.Tiles
{
    internal class SecondaryTileProviderConstants
    {
        public const string FileNameFormat = "{0}.png";
    }
}
