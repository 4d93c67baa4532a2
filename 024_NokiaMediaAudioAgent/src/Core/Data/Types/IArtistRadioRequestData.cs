namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    using System.Collections.Generic;
    using Nokia.Media.AudioAgent.Core.Data.Types;

    /// <summary>
    /// Artist radio request data stored in the database
    /// </summary>
    public interface IArtistRadioRequestData : IRadioRequestData
    {
        /// <summary>
        /// Gets or sets requested artists
        /// </summary>
        IEnumerable<ArtistData> Artists { get; set; }
    }
}
