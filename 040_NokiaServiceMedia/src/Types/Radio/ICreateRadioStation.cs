namespace Nokia.Service.Media.Types.Radio
{
    using System.Collections.Generic;

    /// <summary>
    /// A station created from chosen artists.
    /// </summary>
    public interface ICreateRadioStation : IRadioStation
    {
        IList<string> Artists { get; set; }
    }
}
