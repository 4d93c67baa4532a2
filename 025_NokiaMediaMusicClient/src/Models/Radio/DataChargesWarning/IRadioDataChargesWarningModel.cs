/*
 * Tracks whether the radio data charges warning was acknowledged, and ensures that it is.
 */
namespace Nokia.Media.MusicClient.Models.Radio.DataChargesWarning
{
    public interface IRadioDataChargesWarningModel
    {
        bool WarningAcknowledged { get; }

        void EnsureDataChargesWarningAcknowledged();
    }
}
