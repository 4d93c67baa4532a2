/*
 * Holds a radio instance's artwork, name, ready state, parental advisory flag and id, all of which
 * can be set.
 */
namespace Nokia.Media.MusicClient.Models.Radio.Data
{
    public interface IRadioInstance
    {
        string Artwork200x200 { get; set; }

        bool IsReadyToPlay { get; set; }

        string Name { get; set; }

        bool ParentalAdvisory { get; set; }

        string RadioInstanceId { get; set; }
    }
}
