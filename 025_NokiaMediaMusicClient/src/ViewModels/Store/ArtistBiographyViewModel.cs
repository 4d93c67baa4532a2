using Nokia.Media.MusicClient.Models.Store;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Tasks;
using Nokia.Utilities.Serialisation;
using System;
using System.Windows.Input;
using Nokia.Media.AudioAgent.Core.Models.Logging;

namespace Nokia.Media.MusicClient.ViewModels.Store
{
    /// <summary>
    /// Artist biography view model.
    /// </summary>
    public class ArtistBiographyViewModel : MusicViewModelBase
    {
        /// <summary>
        /// The name under which to store the current biography.
        /// </summary>
        public const string CurrentBiography = "CurrentBiog.dat";

        /// <summary>
        /// Joins the biography and URL into the single saved string; a biography containing this
        /// text would split wrongly on restore.
        /// </summary>
        private const string Seperator = "~\\u0030~";

        /// <summary>
        /// Initializes a new instance of the <see cref="ArtistBiographyViewModel"/> class.
        /// </summary>
        public ArtistBiographyViewModel()
        {
            WikipediaUrlNavigateCommand = new DelegateCommand(OnWikipediaUrlNavigateCommand);
        }

        /// <summary>
        /// Sets the <see cref="IApplicationState"/>.
        /// </summary>
        [Inject]
        public IApplicationState ApplicationState
        {
            set
            {
                // Handlers are attached on assignment; a second injection would double-subscribe,
                // so it throws.
                if (_applicationState != null)
                {
                    throw new InvalidOperationException("This should only be set via dependency injection once.");
                }

                _applicationState = value;
                _applicationState.Closing += OnApplicationClosing;
                _applicationState.Deactivated += OnApplicationDeactivated;
            }
        }

        /// <summary>
        /// Sets the <see cref="IMusicClientLogger"/>.
        /// </summary>
        [Inject]
        public IMusicClientLogger ClientLogger { protected get; set; }

        /// <summary>
        /// Sets the <see cref="IPhoneTasks"/>.
        /// </summary>
        [Inject]
        public IPhoneTasks PhoneTasks { private get; set; }

        /// <summary>
        /// Sets the <see cref="ISerialiser"/>.
        /// </summary>
        [Inject]
        public ISerialiser Serialiser { private get; set; }

        private IApplicationState _applicationState;

        /// <summary>
        /// Gets and sets the artist name.
        /// </summary>
        public string ArtistName
        {
            get { return _artistName; }
            set
            {
                if (value != _artistName)
                {
                    _artistName = value;
                    RaisePropertyChanged("ArtistName");
                }
            }
        }

        private string _artistName;

        /// <summary>
        /// Gets and sets the biography text.
        /// </summary>
        public string Biography
        {
            get { return _biography; }
            set
            {
                if (value != _biography)
                {
                    _biography = value;
                    RaisePropertyChanged("Biography");
                }
            }
        }

        private string _biography;

        /// <summary>
        /// Gets and sets the wikipedia url.
        /// </summary>
        public string WikipediaUrl
        {
            get { return _wikipediaUrl; }
            set
            {
                if (value != _wikipediaUrl)
                {
                    _wikipediaUrl = value;
                    RaisePropertyChanged("WikipediaUrl");
                }
            }
        }

        private string _wikipediaUrl;

        /// <summary>
        /// Gets the command for navigating to the wikipedia page.
        /// </summary>
        public ICommand WikipediaUrlNavigateCommand { get; private set; }

        /// <summary>
        /// Restores any saved application state back into the view model.
        /// </summary>
        /// <remarks>
        /// This is executed by <see cref="MusicClientApp"/> when the app is constructed.
        /// </remarks>
        public void RestoreFromTombstoneState()
        {
            // Restores only when either value is missing, then both are overwritten from the saved
            // string.
            if (String.IsNullOrEmpty(Biography) || String.IsNullOrEmpty(WikipediaUrl))
            {
                try
                {
                    string savedData = Serialiser.Deserialize<string>(CurrentBiography);
                    if (savedData != null)
                    {
                        // The split expects exactly two parts; fewer makes the index below throw,
                        // which the catch logs, while extra parts are ignored.
                        string[] splitResults = savedData.Split(new string[] { Seperator }, StringSplitOptions.None);
                        Biography = splitResults[0];
                        WikipediaUrl = splitResults[1];
                    }
                }
                catch (Exception ex)
                {
                    // A failed restore is logged and swallowed, leaving whatever values were
                    // already set.
                    ClientLogger.LogAsync(ex, ClientLogCategory.Tombstoning, false, new System.Collections.Generic.KeyValuePair<string, string>("Note", "Artist biography restoration failed."));
                }
                finally
                {
                    // The saved file is always deleted after a restore attempt, including on
                    // failure, so it is used at most once.
                    Serialiser.TryDestroy(CurrentBiography);
                }
            }
        }

        private void OnApplicationClosing()
        {
            // Unhooks itself and deletes the saved biography so a fresh launch does not restore
            // stale text.
            _applicationState.Closing -= OnApplicationClosing;
            Serialiser.TryDestroy(CurrentBiography);
        }

        private void OnApplicationDeactivated()
        {
            // Saves on every deactivation even when empty; null values concatenate as empty text,
            // so restore yields empty strings rather than null.
            Serialiser.Serialise(CurrentBiography, Biography + Seperator + WikipediaUrl);
        }

        private void OnWikipediaUrlNavigateCommand()
        {
            // Null or empty URLs are ignored so the browser is never launched without an address.
            if (!String.IsNullOrEmpty(WikipediaUrl))
            {
                PhoneTasks.LaunchWebBrowser(WikipediaUrl);
            }
        }
    }
}
