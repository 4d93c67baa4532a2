/*
 * Ends the running application through the current Application object.
 */
using System.Windows;

namespace Nokia.DeviceHub.Wrappers
{
    public class DHAppTerminator : IAppTerminator
    {
        public void Terminate()
        {
            Application.Current.Terminate();
        }
    }
}
