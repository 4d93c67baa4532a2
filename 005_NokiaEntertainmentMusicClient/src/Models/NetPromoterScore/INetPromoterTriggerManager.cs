/*
 * Receives one notice that a new radio station was listened to.
 */
namespace Nokia.Entertainment.Music.Client.Models.NetPromoterScore
{
    internal interface INetPromoterTriggerManager
    {
        void NewRadioStationListenedTo();
    }
}
