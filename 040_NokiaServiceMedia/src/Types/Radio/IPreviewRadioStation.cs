namespace Nokia.Service.Media.Types.Radio
{
    using System.Collections.Generic;
    using Nokia.Service.Media.Types.Nmu;

    /// <summary>
    /// A station that plays full-length previews from a list of clips.
    /// </summary>
    public interface IPreviewRadioStation : IRadioStation
    {
        int StartIndex { get; set; }

        IList<FullLengthPreviewTrack> StreamingTracks { get; }
    }
}
