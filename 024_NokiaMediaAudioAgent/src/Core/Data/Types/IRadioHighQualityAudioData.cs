/*
 * Settings record for high quality audio that raises change notifications around each property
 * change.
 */
namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    using System.ComponentModel;

    public interface IRadioHighQualityAudioData
    {
        event PropertyChangedEventHandler PropertyChanged;

        event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Nullable, so an unset value is distinct from an explicit true or false.
        /// </summary>
        bool? AllowHighQuality { get; set; }
        
        bool AllowOverCellular { get; set; }

        bool AllowOverWifi { get; set; }

        bool DowngradeQuality { get; set; }

        int Id { get; set; }

        bool WifiConnectionLost { get; set; }
    }
}
