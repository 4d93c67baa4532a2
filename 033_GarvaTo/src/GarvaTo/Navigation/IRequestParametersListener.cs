using System.Collections.Generic;

namespace GarvaTo.Navigation
{
    /// <summary>
    /// Defines a contract for a view model that requires query string parameters.
    /// </summary>
    public interface IRequestParametersListener
    {
        /// <summary>
        /// Gets or sets the list of request parameters.
        /// </summary>
        IDictionary<string, string> RequestParameters { get; set; }
    }
}
