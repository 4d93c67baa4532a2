/*
 * Creates a radio context from a full length clip station.
 */
using Nokia.Media.MusicClient.Models.Radio.FullLengthClip;

namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    public interface IRadioContextFactory
    {
        IRadioContext Create(IFullLengthClipStation clipStation);
    }
}
