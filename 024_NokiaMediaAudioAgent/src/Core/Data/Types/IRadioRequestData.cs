/*
 * Base request record extended by the artist, GarvaTo and preview request types, holding the
 * station instance id, provider type, territory and a read-only seed.
 */
namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    using System.ComponentModel;

    public interface IRadioRequestData
    {
        event PropertyChangedEventHandler PropertyChanged;

        event PropertyChangingEventHandler PropertyChanging;

        string RadioInstanceId { get; set; }

        RadioProviderType RadioType { get; set; }

        string Seed { get; }

        string Territory { get; set; }
    }
}
