/*
 * Creates the shared MessageDialogModel the first time it is asked for. It gives the model the
 * dispatcher, through its Dispatch property, and the visibility model.
 */
#pragma warning disable CS1591

using Nokia.Entertainment.Music.Client.Models.Notification;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    [CoverageExclude]
    internal static class Kernel_MessageDialog
    {
        private static IMessageDialog _MessageDialog;

        internal static IMessageDialog Get()
        {
            if (_MessageDialog != null)
            {
                return _MessageDialog;
            }

            var newMessageDialog = new MessageDialogModel();

            // The dialog is cached before it is wired. A chain from Dispatch or VisibilityModel
            // back to this Get therefore returns this dialog, which has no VisibilityModel until
            // the last assignment runs.
            _MessageDialog = newMessageDialog;
            
            newMessageDialog.Dispatch = Kernel_Dispatcher.Get();
            newMessageDialog.VisibilityModel = Kernel_VisibilityModel.Get();


            return _MessageDialog;
        }
        
        internal static void Clear()
        {
            _MessageDialog = null;
        }

        internal static void Rebind(IMessageDialog value)
        {
            _MessageDialog = value;
        }


    }
}
