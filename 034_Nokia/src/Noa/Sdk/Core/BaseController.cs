using Nokia.Noa.Sdk.Interface;
using Nokia.Noa.Sdk.Utilities;
namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// Base class for all controller classes in the SDK. A controller contains one specific operation
    /// and its dependent components.
    /// </summary>
    internal class BaseController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseController" /> class.
        /// </summary>
        public BaseController()
        {

        }
    }
}
