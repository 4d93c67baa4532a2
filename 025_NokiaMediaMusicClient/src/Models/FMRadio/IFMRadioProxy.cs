/*
 * Minimal FM radio contract: an availability check and a stop call.
 */
namespace Nokia.Media.MusicClient.Models.FMRadio
{
    public interface IFMRadioProxy
    {
        bool IsAvailable { get; }

        void Stop();
    }
}
