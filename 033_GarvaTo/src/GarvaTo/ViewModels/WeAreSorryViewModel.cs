/*
 * Shows a closure notice on resume: after a 500 ms delay a dialog offers to open a fixed
 * information web page or to close this view model, except on the Win8 platform, where no dialog
 * appears. The same page can also be opened through MoreInfoCommand, which shares the URL constant
 * with the dialog's positive button. The dialog is shown from an unawaited continuation, so the
 * resume task completes without waiting for it.
 */
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Navigation;
using GarvaTo.Strings;
using Nokia.Music.Types;

namespace GarvaTo.ViewModels
{
    public class WeAreSorryViewModel : BaseViewModel
    {
        #region Constants

        private const string WebInfoUrl = "http://playerinfo.example/";

        #endregion

        #region Private Memebers

        private readonly IDeepLinkNavigation _navigation;
        private readonly IMessageBoxDisplayer _messageBoxService;
        private readonly IClientDetails _details;
        private readonly IMvxWebBrowserTask _webBrowser;

        #endregion

        #region Commands

        /// <summary>
        /// Each read builds a new MvxCommand that opens the same page as the dialog's positive
        /// button.
        /// </summary>
        public System.Windows.Input.ICommand MoreInfoCommand
        {
            get 
			{ 
				return new MvxCommand(() =>
					{
						_webBrowser.ShowWebPage(WebInfoUrl);
					});
			}
		}

        #endregion

        #region ViewModel Constructor

        public WeAreSorryViewModel(IDeepLinkNavigation navigation, IMessageBoxDisplayer messageBoxService, IClientDetails details, IMvxWebBrowserTask webBrowser)
        {
            _navigation = navigation;
            _messageBoxService = messageBoxService;
            _details = details;
            _webBrowser = webBrowser;           
        }

        #endregion

        #region Resume Override

        public override Task ResumeHookAsync(bool suppressNavigation = false)
		{
			// On Win8 the dialog is skipped, but the base resume hook still runs on every
			// platform.
			if (_details.Platform != Platform.Win8)
			{
				DisplayFarewellDialog();
			}
            return base.ResumeHookAsync(suppressNavigation);
        }

        #endregion

        #region Private Methods

        public void DisplayFarewellDialog()
        {
            // The dialog is built inside the continuation, at least 500 ms after this call, while
            // the method returns at once.
            Task.Delay(500).ContinueWith(tsk => 
            {
                var messageBoxInfo = new MessageBoxInfo
                {
                    MessageTitle = Translation.C_FarewellTitleText,
                    MessageBody = new[] { Translation.C_WeHaveClosedBodyText },
                    PositiveButtonLabel = Translation.C_FindOutMoreButton,
                    PositiveButtonAction = DoDisplayMoreInfoCommand,
                    NegativeButtonAction = CloseItAll,
					StayOnCurrentPage = true
                };

                _messageBoxService.ShowDialog(messageBoxInfo);
            });
        }

        /// <summary>
        /// Positive button handler; opens the information page and leaves this view model open.
        /// </summary>
        public void DoDisplayMoreInfoCommand(MessageBoxResult result)
        {
            _webBrowser.ShowWebPage(WebInfoUrl);
        }

        /// <summary>
        /// Negative button handler; closes this view model.
        /// </summary>
        public void CloseItAll(MessageBoxResult result)
        {
			Close(this);
        }

        #endregion
    }
}
