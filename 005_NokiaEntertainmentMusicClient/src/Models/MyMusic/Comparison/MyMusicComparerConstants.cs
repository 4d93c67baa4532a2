/*
 * Holds the character '#' as a constant; being const, it is compiled into each caller.
 */
namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison
{
    internal static class MyMusicComparerConstants
    {
        public const char NumericKey = '#';
    }
}
