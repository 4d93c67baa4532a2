namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// Preview radio request data stored in the database
    /// </summary>
    public interface IPreviewRadioRequestData : IRadioRequestData
    {
        /// <summary>
        /// The entity that preview radio is built from.
        /// </summary>
        string EntityId { get; set; }
        /// <summary>
        /// The play index at which preview playback begins.
        /// </summary>
        int InitialPlayIndex { get; set; }
    }
}
