/*
 * A setup call plus a flag showing whether play-to is active.
 */
namespace Nokia.Entertainment.Music.Client.Models.Player.PlayTo
{
    internal interface IPlayTo
    {
        void Initialise();

        bool IsActive { get; }
    }
}
