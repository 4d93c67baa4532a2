using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Media.MusicClient.Models.Panorama;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;
using Nokia.Utilities.Phone.Input;

namespace Nokia.Media.MusicClient.ViewModels.FTU
{
	/// <summary>
	/// View Model containing the mixes of music for the first time use page
	/// </summary>
	public class FirstTimeUseMixesViewModel : MusicViewModelBase
	{
		/// <summary>
		/// At most this many mixes are shown, even if the home view returns more.
		/// </summary>
		private const int RadioStationCount = 4;

		private readonly IPanoramaModel _panoramaModel;
		private readonly IStoreSettings _storeSettings;
		private bool _homeViewCommandInProgress;
		private bool _displayMixes;

		/// <summary>
		/// Initializes a new instance of the <see cref="FirstTimeUseMixesViewModel" /> class.
		/// </summary>
		/// <param name="panoramaModel">The panoray model.</param>
		/// <param name="storeSettings">The store settings.</param>
		public FirstTimeUseMixesViewModel(IPanoramaModel panoramaModel, IStoreSettings storeSettings)
		{
			this.RadioStations = new ObservableCollection<Mix>();

			this._panoramaModel = panoramaModel;
			this._storeSettings = storeSettings;

			this.LaterCommand = new DelegateCommand(this.OnLaterCommand);
			this.PlayRadioStationCommand = new DelegateCommand<Mix>(this.OnPlayRadioStation);
		}

		/// <summary>
		/// Gets or sets the model that deals with initiating playback.
		/// </summary>
		[Inject]
		public IInitiatePlaybackModel InitiatePlayback { get; set; }

		/// <summary>
		/// Raises PropertyChanged only when the value actually changes.
		/// </summary>
		public bool HomeViewCommandInProgress
		{
			get
			{
				return this._homeViewCommandInProgress;
			}

			set
			{
				if (this._homeViewCommandInProgress != value)
				{
					this._homeViewCommandInProgress = value;
					RaisePropertyChanged("HomeViewCommandInProgress");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether mixes have been fetched and
		/// FTU page should display them.
		/// </summary>
		public bool DisplayMixes
		{
			get
			{
				return this._displayMixes;
			}

			set
			{
				this.SetProperty(ref this._displayMixes, value, "DisplayMixes");
			}
		}

		/// <summary>
		/// Gets a command for the Later button.
		/// </summary>
		public ICommand LaterCommand { get; private set; }

		/// <summary>
		/// Gets a command for playing the a mix of music.
		/// </summary>
		public ICommand PlayRadioStationCommand { get; private set; }

		/// <summary>
		/// Gets the collection of radio stations.
		/// </summary>
		public ObservableCollection<Mix> RadioStations { get; protected set; }

		/// <summary>
		/// Implementation for base class's on navigated from hook
		/// </summary>
		protected override void NavigatedFromHook()
		{
			this._panoramaModel.HomeViewFetched -= this.OnHomeViewDataFetched;
		}

		/// <summary>
		/// Implementation for base class's on navigated to hook
		/// </summary>
		protected override void NavigatedToHook()
		{
			// Mixes are shown up front unless the network or service is down; a successful fetch
			// sets this true again.
			this.DisplayMixes = !this.IsNetworkUnavailable && !this.IsServiceUnavailable;

			// Set before starting the fetch, so the busy state is visible until
			// OnHomeViewDataFetched clears it.
			this.HomeViewCommandInProgress = true;
			this._panoramaModel.HomeViewFetched += this.OnHomeViewDataFetched;
			this._panoramaModel.FetchHomeViewAsync();
		}

		private void OnHomeViewDataFetched(object sender, PanoramaEventArgs eventArgs)
		{
			HomeView homeView = eventArgs.HomeView;

			// Cleared on every fetch result, including an empty or null home view, so the busy
			// state always ends.
			this.HomeViewCommandInProgress = false;

			if (homeView != null && homeView.RadioStations != null && homeView.RadioStations.Any())
			{
				var stations = homeView.RadioStations.Take(RadioStationCount).ToList();

				// When the store disallows parental advisory, the flag is cleared on each shown
				// station; with no configuration the stations are left as received.
				if (this._storeSettings.Configuration != null &&
					!this._storeSettings.Configuration.ParentalAdvisory)
				{
					foreach (var station in stations)
					{
						station.ParentalAdvisory = false;
					}
				}

				this.RadioStations.ReplaceWith(stations);
				this.DisplayMixes = true;
			}
		}

		private void OnLaterCommand()
		{
			// Goes back to the main page, with the main page path passed as both arguments.
			this.Navigation.RemoveBackEntryUntil("/Pages/Main/MainPage.xaml", "/Pages/Main/MainPage.xaml");
		}

		private void OnPlayRadioStation(Mix mix)
		{
			// Playback is refused up front without a network, showing the standard network dialog
			// instead.
			if (!IsNetworkUnavailable)
			{
				this.InitiatePlayback.Play(mix, HistorySettings.RecordAccurately);
			}
			else
			{
				this.GenericNetworkUnavailableError();
			}
		}
	}
}
