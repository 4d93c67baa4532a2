/*
 * Player details that can also be serialised to a string.
 */
namespace Nokia.Music.Features.Player
{
    public interface IBackgroundPlayerDetails : IPlayerDetailsBase
    {
        string Serialise();
    }
}
