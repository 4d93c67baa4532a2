/*
 * Backs a net promoter score feedback form whose rating, comments, email opt-in and address are
 * bound properties. Changes to rating, address, opt-in or network status rerun Evaluate, which
 * recomputes the address-validity flag and whether submitting is allowed. Submitting shows a
 * thanks dialog, sends the rounded rating, comments, address and a user-type pair to the injected
 * service, then saves the package version in settings under LastVersionFeedbackGivenOnKey. The
 * injected services must be set before a submit, since that path reads all three.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.NetPromoterScore;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.ViewModels.NetPromoterScore
{
    sealed class NetPromoterScoreViewModel : ViewModelBase
    {
        #region Settings

        public const string LastVersionFeedbackGivenOnKey = "LastVersionFeedbackGivenOnKey";

        #endregion

        #region Fields

        private bool _emailAddressInvalid;
        private bool _emailContact;
        private bool _ratingSet;
        private bool _submitEnabled;
        private string _comments = string.Empty;
        private string _emailAddress = string.Empty;
        /// <summary>
        /// -1 marks that no rating has been given yet; Evaluate keeps submit disabled until Rating
        /// is above -1.
        /// </summary>
        private double _rating = -1;

        #endregion

        #region Constructors

        public NetPromoterScoreViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            SubmitCommand = new DelegateCommand(OnSubmitCommand);
        }

        #endregion

        #region Injections

        [Inject]
        public INetPromoterScoreService NetPromoterScoreService { private get; set; }

        [Inject]
        public ISettingsService SettingsService { private get; set; }

        [Inject]
        public IVersionModel Version { private get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only; the setter saves value.ToString() under LastVersionFeedbackGivenOnKey, so
        /// the assigned version must not be null.
        /// </summary>
        private Version LastVersionFeedbackGivenOn
        {
            set { SettingsService.Save(LastVersionFeedbackGivenOnKey, value.ToString()); }
        }

        public bool SubmitEnabled
        {
            get { return _submitEnabled; }
            private set { SetProperty(ref _submitEnabled, value); }
        }

        public double Rating
        {
            get { return _rating; }
            set
            {
                // Only a reported change raises DisplayRating, marks RatingSet and re-evaluates;
                // assigning the same value again does nothing.
                if (SetProperty(ref _rating, value))
                {
                    OnPropertyChanged("DisplayRating");
                    RatingSet = true;

                    Evaluate();
                }
            }
        }

        public bool RatingSet
        {
            get { return _ratingSet; }
            private set { SetProperty(ref _ratingSet, value); }
        }

        public double DisplayRating
        {
            // Math.Round rounds halves to even, so 2.5 shows as 2 and 3.5 as 4; Convert.ToUInt32
            // on submit rounds the same way, so the sent score matches the shown one.
            get { return Math.Round(Rating); }
        }

        public string Comments
        {
            get { return _comments; }
            set { SetProperty(ref _comments, value); }
        }

        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                // Evaluate runs even when the value is unchanged, so validity is refreshed on
                // every assignment.
                SetProperty(ref _emailAddress, value);
                Evaluate();
            }
        }

        public bool EmailAddressInvalid
        {
            get { return _emailAddressInvalid; }
            private set { SetProperty(ref _emailAddressInvalid, value); }
        }

        public bool EmailContact
        {
            get { return _emailContact; }
            set
            {
                SetProperty(ref _emailContact, value);

                // Clearing the address also re-evaluates through its setter; the Evaluate below
                // still covers turning contact on.
                if (!_emailContact)
                    EmailAddress = string.Empty;

                Evaluate();
            }
        }

        #endregion

        #region Commands

        public ICommand SubmitCommand { get; private set; }

        #endregion

        private void Evaluate()
        {
            EmailAddressInvalid = !ValidateEmail(EmailAddress);
            SubmitEnabled = Rating > -1 && InternetAvailable && (!EmailContact || !EmailAddressInvalid);
        }

        /// <summary>
        /// Connectivity feeds SubmitEnabled through InternetAvailable, so a status change rechecks
        /// it; nothing is awaited.
        /// </summary>
        protected override Task NetworkStatusChangedHook()
        {
            Evaluate();
            return TaskUtility.NoOperation();
        }

        private async void OnSubmitCommand()
        {
            // Inform the user that his opinion is very important
            MessageDialog.ShowAsync(
                Translation.NPSThanksBody,
                Translation.NPSThanksPageTitle,
                new MessageDialogCommand(MessageDialogCommandType.Ok));

            // The thanks dialog above is not awaited and shows while this runs; if Submit throws,
            // the version below is not saved.
            await NetPromoterScoreService.Submit(Convert.ToUInt32(Rating), Comments, EmailAddress, GetUserTypeParameter());

            // Populate feedback given on version
            LastVersionFeedbackGivenOn = Version.PackageVersion;
        }

        /// <summary>
        /// Sends NMPlus under the UserType key when the subscription status counts as active,
        /// otherwise Clips.
        /// </summary>
        private KeyValuePair<string, string> GetUserTypeParameter()
        {
            string userType = "Clips";
            if (Subscription.Status.IsActiveSubscriptionState())
            {
                userType = "NMPlus";
            }

            return new KeyValuePair<string, string>("UserType", userType);
        }

        private bool ValidateEmail(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;
            int length = value.Length;
            //1. Let's ensure that min length is atleast 6
            if (length < 6) return false; //no need to do further checking
            //Let's ensure that there are no leading and and ending @ and . 

            if (value[0] == '@' || value[length-1] == '@') return false;
            if (value[0] == '.' || value[length-1] == '.') return false;

            //Let's ensure that there are no more than one occurence of "@"
            if (CountOccurences(value, "@") != 1) return false;

            //Let's ensure that there is atleast one occurence of "."
            if (CountOccurences(value, ".") == 0) return false;

            //Let's ensure that we don't have situations like "x@x..." - "x@..x"
            if (CountOccurences(value, "..") != 0) return false; 

            //Let's ensure that there is no "." right next to "@": ".@" and "@." should not be there.
            if (CountOccurences(value, ".@") != 0) return false;
            if (CountOccurences(value, "@.") != 0) return false;

            return true;
        }

        private int CountOccurences(string source, string substring)
        {
            int count = 0; //reset counter be fore starting to count.
            int i = 0;
            // Matches do not overlap because the search resumes past each one, so "..." holds one
            // "..", not two; substring must be non-empty, as an empty match would never advance i.
            while ((i = source.IndexOf(substring, i, StringComparison.OrdinalIgnoreCase)) != -1)
            {
                i += substring.Length;
                count += 1;
            }
            return count;
        }

    }
}
