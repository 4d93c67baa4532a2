/*
 * Signed step constants: +1 for forwards and -1 for backwards.
 */
namespace GarvaTo.Features.Playlists.Types
{
    public static class SkipDirection
    {
        public const int Forwards = 1;
        public const int Backwards = -1;
    }
}
