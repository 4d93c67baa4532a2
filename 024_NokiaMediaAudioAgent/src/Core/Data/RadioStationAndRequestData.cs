using Nokia.Media.AudioAgent.Core.Data.Types;
using System.Diagnostics.CodeAnalysis;

namespace Nokia.Media.AudioAgent.Core.Data
{
    /// <summary>
    /// Temporary container class to hold RadioStation and Request objects that are deserialized 
    /// from OperationData.
    /// </summary>
    public class RadioStationAndRequestData<TRequest> where TRequest : IRadioRequestData
    {
        /// <summary>
        /// Gets or sets the radio station data.
        /// </summary>
        public IRadioStationData RadioStation { get; set; }

        /// <summary>
        /// Gets or sets the radio request data.
        /// </summary>
        public TRequest Request { get; set; }
    }
}
