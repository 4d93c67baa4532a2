namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// Garvato request data stored in the database
    /// </summary>
    public interface IGarvaToRequestData : IRadioRequestData
    {
        /// <summary>
        /// Pagination parameter used by mix radios
        /// </summary>
        int PageStartIndex { get; set; }
        /// <summary>
        /// The station id sent to the service; repository lookups by request params use it.
        /// </summary>
        string RadioStationApiId { get; set; }
    }
}
