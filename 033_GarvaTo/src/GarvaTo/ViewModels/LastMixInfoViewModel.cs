/*
 * Shows a farewell dialog shortly after the view model resumes, offering either to play one fixed
 * mix through deep-link navigation or to close this view model. ResumeHookAsync schedules the
 * dialog, and the dialog's positive and negative buttons call DoPlayLastMix and CloseItAll. Both
 * showing the dialog and starting playback run in continuations after a 500 ms delay that nobody
 * awaits, so the resume task finishes without waiting for them.
 */
using System;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Navigation;
using GarvaTo.Strings;

namespace GarvaTo.ViewModels
{
    public class LastMixInfoViewModel : BaseViewModel
    {
        #region Constants

        /// <summary>
        /// Parsed with UriKind.Absolute in DoPlayLastMix, so it must stay a complete absolute URI
        /// with its scheme.
        /// </summary>
        private const string FarewellMixUrl = "http://player.example/mixes/104358835";

        #endregion

        #region Private Memebers

        private readonly IDeepLinkNavigation _navigation;
        private readonly IMessageBoxDisplayer _messageBoxService;

        #endregion

        #region ViewModel Constructor

        public LastMixInfoViewModel(IDeepLinkNavigation navigation, IMessageBoxDisplayer messageBoxService)
        {
            _navigation = navigation;
            _messageBoxService = messageBoxService;
        }

        #endregion

        #region Resume Override

        public override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // DisplayFarewellDialog never reads its argument, so null is passed here.
            DisplayFarewellDialog(null);
            return base.ResumeHookAsync(suppressNavigation);
        }

        #endregion

        #region Private Methods

        public void DisplayFarewellDialog(MessageBoxResult result)
        {
            // The dialog is built and shown only inside the continuation, at least 500 ms after
            // this call; the method itself returns at once.
            Task.Delay(500).ContinueWith(tsk => 
            {
                var messageBoxInfo = new MessageBoxInfo
                {
                    MessageTitle = Translation.C_FarewellTitleText,
                    MessageBody = new[] { Translation.C_FarewellBodyText },
                    PositiveButtonLabel = Translation.C_CueTheMusicButton,
                    PositiveButtonAction = DoPlayLastMix,
                    NegativeButtonAction = CloseItAll,
					StayOnCurrentPage = true
                };

                _messageBoxService.ShowDialog(messageBoxInfo);
            });
        }

        public void DoPlayLastMix(MessageBoxResult result)
        {
            // Playback is deferred by the same 500 ms delay after the positive button is pressed.
            Task.Delay(500).ContinueWith(tsk =>
            {
                _navigation.HandleUriAsync(new Uri(FarewellMixUrl, UriKind.Absolute));
            });
        }

        public void CloseItAll(MessageBoxResult result)
        {
			Close(this);
        }

        #endregion
    }
}
