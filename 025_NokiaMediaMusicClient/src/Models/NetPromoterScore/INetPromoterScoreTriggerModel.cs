/*
 * Declares a notice that an item was shared and a way to stop listening.
 */
namespace Nokia.Media.MusicClient.Models.NetPromoterScore
{
    public interface INetPromoterScoreTriggerModel
    {
        void OnItemShared();
        void StopListening();
    }
}
