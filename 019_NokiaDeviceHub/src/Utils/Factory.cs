/*
 * Builds a PageUtils for a page and frame, reusing the page's application bar or, when it has
 * none, a new bar that is not assigned to the page.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.Wrappers;

namespace Nokia.DeviceHub.Utils
{
    public class Factory
    {
        public static PageUtils CreatePageUtilsFor(PhoneApplicationPage page, PhoneApplicationFrame frame)
        {
            var appBar = page.ApplicationBar == null ? new ApplicationBar() : page.ApplicationBar;

            return new PageUtils(new PageNavigation(frame), appBar, new PageDispatcher(page.Dispatcher));
        }
    }
}
