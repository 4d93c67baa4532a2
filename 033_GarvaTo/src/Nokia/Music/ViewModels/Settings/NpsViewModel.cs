namespace Nokia.Music.ViewModels.Settings
{
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Nokia.Music.Commands;
    using Nokia.Music.Features.Analytics.Collectors;
    using Nokia.Music.Features.UserHistory.Schema;

    /// <summary>
    /// The feedback (net promoter score) screen: a rating from 0 to 10, optional comments and an
    /// optional e-mail address, sent once as an analytics event.
    /// </summary>
    public class NpsViewModel : BaseViewModel
    {
        public const int MaxNps = 10;

        public const int MinNps = 0;

        private static readonly Regex EmailPattern = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");

        private readonly INPSAnalyticsCollector _npsAnalytics;

        private readonly AsyncCommand _submitNpsCommand;

        private bool _allowEmail;

        private bool _npsSent;

        private int _rating;

        private bool _submitEnabled;

        public NpsViewModel(INPSAnalyticsCollector npsAnalytics)
        {
            this._npsAnalytics = npsAnalytics;
            this._submitNpsCommand = new AsyncCommand(this.SubmitNpsAsync, () => this.SubmitEnabled);
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.Settingsfeedback; }
        }

        public bool AllowEmail
        {
            get { return this._allowEmail; }
            set { this.SetProperty(ref this._allowEmail, value); }
        }

        public string Comments { get; set; }

        public string Email { get; set; }

        public bool NpsSent
        {
            get { return this._npsSent; }
            private set { this.SetProperty(ref this._npsSent, value); }
        }

        /// <summary>
        /// Gets or sets the rating; setting one (any value) enables sending.
        /// </summary>
        public int Rating
        {
            get
            {
                return this._rating;
            }

            set
            {
                this.SetProperty(ref this._rating, value);
                this.SubmitEnabled = true;
            }
        }

        public bool SubmitEnabled
        {
            get
            {
                return this._submitEnabled;
            }

            private set
            {
                if (this.SetProperty(ref this._submitEnabled, value))
                {
                    this._submitNpsCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public IAsyncMusicCommand SubmitNpsCommand
        {
            get { return this._submitNpsCommand; }
        }

        /// <summary>
        /// Sends the feedback once; the e-mail address goes only when allowed and well formed.
        /// </summary>
        private Task SubmitNpsAsync()
        {
            if (!this.NpsSent)
            {
                string email = this.AllowEmail && this.Email != null && EmailPattern.IsMatch(this.Email) ? this.Email : null;
                this._npsAnalytics.Submit(this.Rating, this.Comments, email);
                this.NpsSent = true;
                this.SubmitEnabled = false;
            }

            return Task.CompletedTask;
        }
    }
}
