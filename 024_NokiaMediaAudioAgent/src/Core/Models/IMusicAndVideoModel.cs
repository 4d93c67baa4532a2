/*
 * Records a mix either as an acquired item or as a recent play.
 */
namespace Nokia.Media.AudioAgent.Core.Models
{
    using Nokia.Music.Types;

    public interface IMusicAndVideoModel
    {
        void WriteAcquiredItem(Mix station);

        void WriteRecentPlay(Mix station);
    }
}
