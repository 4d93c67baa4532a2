/*
 * A trigger model whose methods do nothing, so it never counts events or shows a feedback prompt.
 */
namespace Nokia.Media.MusicClient.Models.NetPromoterScore
{
    public sealed class NullNetPromoterScoreTriggerModel : INetPromoterScoreTriggerModel
    {
        public void OnItemShared()
        {
        }

        public void StopListening()
        {
        }
    }
}
