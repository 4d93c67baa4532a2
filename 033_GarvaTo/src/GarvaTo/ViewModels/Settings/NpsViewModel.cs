/*
 * View model for a net promoter score survey, where the user gives a rating, optional comments and
 * an email address, then submits through INetPromoterScoreService. Setting Rating enables
 * submission, and SubmitEnabled drives the async command's can-execute state. On submit, an email
 * that fails a pattern check is cleared, and an email is passed only when AllowEmail is true.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.NPS;
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.ViewModels.Settings
{
    public class NpsViewModel : BaseViewModel
    {
        /// <summary>
        /// Bounds of the rating scale; the Rating setter does not clamp to them.
        /// </summary>
        public const int MaxNps = 10;
        public const int MinNps = 0;

        private readonly IMvxWebBrowserTask _webBrowser;
        private readonly AsyncCommand _submitNpsCommand;
        /// <summary>
        /// Passed with every submission as an extra name and value pair.
        /// </summary>
        private readonly KeyValuePair<string, string> _userType = new KeyValuePair<string, string>("UserType", "Basic");

        private bool _allowEmail;
        private bool _npsSent;
        private int _rating;
        private bool _submitEnabled;
        private INetPromoterScoreService _npsService;

        public NpsViewModel(IMvxWebBrowserTask webBrowser, INetPromoterScoreService service)
        {
            _webBrowser = webBrowser;
            NpsSent = false;
            _npsService = service;

            // The can-execute check reads SubmitEnabled, which starts false, so the command stays
            // disabled until a rating is assigned.
            _submitNpsCommand = new AsyncCommand(SubmitNpsAsync, () => SubmitEnabled);
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.Nps; }
        }

        public bool AllowEmail
        {
            get { return _allowEmail; }
            set { SetProperty(ref _allowEmail, value); }
        }

        public string Comments { get; set; }

        public string Email { get; set; }

        public bool NpsSent
        {
            get { return _npsSent; }
            private set { SetProperty(ref _npsSent, value); }
        }

        public ICommand PrivacyPolicyNavigateCommand
        {
            get {
                return new MvxCommand(
                        () => _webBrowser.ShowWebPage(LinksHelper.FormatSettingsLink("http://www.streamingservice.example/privacy?language={0}&country={1}&device={2}", ClientDetails.Platform)));
            }
        }

        public int Rating
        {
            get { return _rating; }
            set
            {
                // Any assignment enables submission, even one that repeats the current rating.
                SubmitEnabled = true;
                SetProperty(ref _rating, value);
            }
        }

        public bool SubmitEnabled
        {
            get { return _submitEnabled; }
            set
            {
                SetProperty(ref _submitEnabled, value);
                // Raised on every set, even when the value is unchanged, so bound controls
                // re-query CanExecute.
                _submitNpsCommand.RaiseCanExecuteChanged();
            }
        }

        public IAsyncMusicCommand SubmitNpsCommand
        {
            get { return _submitNpsCommand; }
        }

        private async Task SubmitNpsAsync()
        {
            // Set before validation and the awaited submit, so it stays true even if Submit
            // throws.
            NpsSent = true;

            string otherFields = string.Empty;

            // Validate email address
            // Disabled if invalid
            Regex emailPattern = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
            if (Email != null) 
            {
                if (!emailPattern.Match(Email).Success)
                {
                    Email = null;
                }
            }

            // System.Version throws on a null or malformed string, so a bad Version fails the
            // submit after NpsSent is already true.
            await _npsService.Submit(Rating, Comments, AllowEmail ? Email : null, new System.Version(Version), otherFields, _userType);

        }
    }
}
