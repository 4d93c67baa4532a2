/*
 * Handles confirmation after a voucher is redeemed by pruning the navigation back stack toward the
 * main page.
 */
using System.Windows.Input;
using Nokia.Utilities.Phone.Input;

namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    public class VoucherRedeemedViewModel : MusicViewModelBase
    {
        public VoucherRedeemedViewModel()
        {
            OkCommand = new DelegateCommand(OnOkCommand);
        }

        public ICommand OkCommand { get; private set; }

        private void OnOkCommand()
        {
            // The back-stack change is queued on the UI dispatcher, with the main page path passed
            // as both arguments.
            ApplicationDispatcher.UiDispatch(() => 
                Navigation.RemoveBackEntryUntil("/Pages/Main/MainPage.xaml",
                                                "/Pages/Main/MainPage.xaml"));
        }
    }
}
