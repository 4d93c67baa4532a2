/*
 * Implements IExternalNavigation with a RedirectToBrowser that does nothing, so every link passed
 * to it is ignored.
 */
using GarvaTo.Features.ClientSpecific;

namespace GarvaTo.Features
{
    public class NullExternalNavigation : IExternalNavigation
    {
        #region ctor

        public NullExternalNavigation()
        {
        }

        #endregion

        #region Public methods

        public void RedirectToBrowser(string link)
        {
        }

        #endregion
    }
}
