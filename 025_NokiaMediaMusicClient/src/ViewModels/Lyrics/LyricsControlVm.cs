using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Lyrics;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Network;
using Nokia.Utilities.Phone.Notification;
using Nokia.Music.Private;
using Nokia.Utilities.Phone.Navigation;

namespace Nokia.Media.MusicClient.ViewModels.Lyrics
{
	/// <summary>
	/// Activity covering the lyrics control's ability to update itself given
	/// a track, and to collapse its display given an expansion request by the
	/// view (page).
	/// </summary>
	public class LyricsControlVm : PropertyChangedRaisingBase, ILyricsControlVm
	{
		/// <summary>
		/// Lyrics with active line respect.
		/// </summary>
		private Nokia.Music.Features.Lyrics.ILyrics lyrics;

		/// <summary>
		/// How are we to display? What size?
		/// </summary>
		private LyricDisplayType lyricsDisplay;

		/// <summary>
		/// Lyrics visibility
		/// </summary>
		private LyricsVisibility lyricsVisibilityState;

		/// <summary>
		/// Initializes a new instance of the <see cref="LyricsControlVm"/> class.
		/// </summary>
		public LyricsControlVm()
		{
			// Tags analytics with Lyrics as the source before opening the premium page, so the
			// upgrade is attributed to this panel.
			this.LearnMoreCommand = new DelegateCommand(
				() =>
				{
					this.Analytics.SubscriptionSource = Models.Analytics.SubscriptionSource.Lyrics;
					this.Navigation.NavigateTo("/Pages/Premium/Premium.xaml?InitPayment={0}");
				});
		}

		/// <summary>
		/// Occurs when [synched lyrics available].
		/// </summary>
		public event Nokia.Utilities.VoidDelegate SynchedLyricsAvailable;

		/// <summary>
		/// Gets or sets the analytics instance.
		/// </summary>
		/// <value>
		/// The analytics.
		/// </value>
		[Inject]
		public Models.Analytics.IMusicClientAnalytics Analytics { get; set; }
		
		/// <summary>
		/// Gets or sets the current culture
		/// </summary>
		[Inject]
		public IChangeApplicationCulture ApplicationCulture { private get; set; }

		/// <summary>
		/// Gets or sets the application settings.
		/// </summary>
		/// <value>
		/// The application settings.
		/// </value>
		[Inject]
		public IApplicationSettings ApplicationSettings { private get; set; }

		/// <summary>
		/// Gets or sets the networking information helper.
		/// </summary>
		/// <value>
		/// The network information.
		/// </value>
		[Inject]
		public IDeviceNetworkInformation DeviceNetworkInformation { get; set; }

		/// <summary>
		/// Gets or sets the feature injection.
		/// </summary>
		/// <value>
		/// The feature injection.
		/// </value>
		[Inject]
		public Models.CommonFeatures.IFeatureInjection FeatureInjection { private get; set; }

		/// <summary>
		/// Gets or sets the message box provider.
		/// </summary>
		/// <value>
		/// The message box provider.
		/// </value>
		[Inject]
		public IMessageBox MessageBox { get; set; }

		/// <summary>
		/// Gets or sets the music api factory.
		/// </summary>
		/// <value>
		/// The music API factory.
		/// </value>
		[Inject]
		public IMusicClientFactory MusicApiFactory { private get; set; }

		/// <summary>
		/// Gets or sets the navigation model of the application.
		/// </summary>
		/// <value>
		/// The navigation model.
		/// </value>
		[Inject]
		public INavigationModel Navigation { get; set; }

		/// <summary>
		/// Gets or sets the sign in manager.
		/// </summary>
		/// <value>
		/// The sign in manager.
		/// </value>
		[Inject]
		public ISignInManager SignInManager { private get; set; }

		/// <summary>
		/// Gets or sets the user entitlements.
		/// </summary>
		/// <value>
		/// The user entitlements.
		/// </value>
		[Inject]
		public IUserEntitlements UserEntitlements { get; set; }

		/// <summary>
		/// Gets a value indicating whether lyrics are available.
		/// </summary>
		public bool Available
		{
			get
			{
				// Uses the maximum entitlement, which says whether lyrics can be offered. The
				// request below sends the current entitlement instead.
				return this.UserEntitlements.ShowLyrics.Max;
			}
		}
		
		/// <summary>
		/// Gets where we're currently at.
		/// </summary>
		public string CurrentLine
		{
			get
			{
				return this.FullLyrics.TryGetText(this.Lyrics.ActiveLyricIndex);
			}
		}

		/// <summary>
		/// Gets all of the lyrics (that we have), should never return null.
		/// </summary>
		public ILyricCollection FullLyrics
		{
			get
			{
				return this.Lyrics.LyricCollection;
			}
		}

		/// <summary>
		/// Gets the learn more about synced lyrics button command.
		/// </summary>
		public ICommand LearnMoreCommand { get; protected set; }

		/// <summary>
		/// Gets the lyrics store, this controls the enabled state (so we can suspend
		/// when not on screen. Lyrics themselves where null only if the requested
		/// track is null.
		/// </summary>
		public ILyrics Lyrics
		{
			get
			{
				// Created lazily on first use and subscribed once. Every other member reaches the
				// lyrics through this getter, so none of them sees a null instance.
				if (this.lyrics == null)
				{
					this.lyrics = this.FeatureInjection.CreateLyrics();
					this.lyrics.ActiveLyricUpdated += this.UpdateLyrics;
				}

				return this.lyrics;
			}
		}

		/// <summary>
		/// Gets or sets how many lines are we showing?
		/// </summary>
		public LyricDisplayType LyricsDisplay
		{
			get
			{
				// NoLyrics overrides whatever display type is stored, so the view hides the panel
				// without losing the stored value.
				if (LyricsVisibilityState == LyricsVisibility.NoLyrics)
				{
					return LyricDisplayType.Hidden;
				}
				return this.lyricsDisplay;
			}

			set
			{
				// Despite its name, this holds whether the value changed. The notification is
				// raised only on a real change.
				bool oldValue = value != this.lyricsDisplay;

				this.lyricsDisplay = value;

				// Update the view if needed.
				if (oldValue)
				{
					this.RaisePropertyChanged("LyricsDisplay");
				}
			}
		}

		/// <summary>
		/// Gets a label naming the lyrics provider.
		/// </summary>
		public string LyricsProviderLabel
		{
			get
			{
				return !string.IsNullOrEmpty(this.Lyrics.LyricsProvider) ? string.Format(MusicClient.Translations.Resource.LyricProvider, this.Lyrics.LyricsProvider) : string.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the lyrics visibility state.
		/// </summary>
		public LyricsVisibility LyricsVisibilityState
		{
			get
			{
				return this.lyricsVisibilityState;
			}

			set
			{
				LyricsVisibility oldValue = this.lyricsVisibilityState;
				this.lyricsVisibilityState = value;

				// Update the view if needed.
				if (value != oldValue)
				{
					// LyricsDisplay depends on this state through its getter, so both
					// notifications go out together.
					this.RaisePropertyChanged("LyricsVisibilityState");
					this.RaisePropertyChanged("LyricsDisplay");
				}
			}
		}

		/// <summary>
		/// Gets the next batch of lines to display, up to the "size" of the view
		/// (this means 6 lines beyond wherever we are right now).
		/// </summary>
		public System.Collections.Generic.IEnumerable<string> NextLines
		{
			get
			{
				// Asks for up to six lines after the active one. With an active index of 3, this
				// asks for lines 4 to 9.
				return this.FullLyrics.TryGetText(this.Lyrics.ActiveLyricIndex + 1, 6);
			}
		}

		/// <summary>
		/// Gets the previous line.
		/// </summary>
		public string PreviousLine
		{
			get
			{
				// With an active index of 0, this asks for index -1, so TryGetText has to handle
				// indexes that are out of range.
				return this.FullLyrics.TryGetText(this.Lyrics.ActiveLyricIndex - 1);
			}
		}

		/// <summary>
		/// Gets the lyrics snippet.
		/// </summary>
		public ILyricCollection Snippet
		{
			get
			{
				// The snippet is always the full collection. The setter ignores its value and only
				// raises the notification.
				return FullLyrics;
			}

			private set
			{
				RaisePropertyChanged("Snippet");
			}
		}
		
		/// <summary>
		/// Clears all existing data and the lyrics state.
		/// </summary>
		public void Clear()
		{
			this.Reset(true);
		}

		/// <summary>
		/// Hides the lyrics, does not tell the backend service.
		/// </summary>
		public void HideLyrics()
		{
			// Stops the timed updates before hiding. The next toggle fetches again.
			this.Lyrics.SetEnabledState(false);
			LyricsVisibilityState = LyricsVisibility.NoLyrics;
		}

		/// <summary>
		/// Pauses any timed updates where possible.
		/// </summary>
		public void Pause()
		{
			this.Lyrics.SetEnabledState(false);
		}

		/// <summary>
		/// Resets the lyrics on a track seek or track change event.
		/// </summary>
		public void Reset(bool hideLyrics)
		{
			this.Lyrics.Clear();
			// This assignment only tells the view to refresh the snippet. The value it passes is
			// discarded.
			this.Snippet = new LyricCollection();

			// With false, as on a seek, the panel stays visible and only the content is cleared.
			if (hideLyrics)
			{
				this.Lyrics.SetEnabledState(false);

				this.LyricsDisplay = LyricDisplayType.None;
				this.LyricsVisibilityState = LyricsVisibility.NoLyrics;
			}

			// Re-reads the previous, current and next lines against the cleared lyrics.
			this.UpdateLyrics();
		}

		/// <summary>
		/// Resumes any timed updates where possible.
		/// </summary>
		public void Resume()
		{
			this.Lyrics.SetEnabledState(true);
		}

		/// <summary>
		/// Toggles the lyrics for this track.
		/// </summary>
		/// <param name="artistName">Name of the artist.</param>
		/// <param name="title">Title.</param>
		/// <param name="duration">The search request duration hint.</param>
		/// <param name="entityId">The search request entity id hint.</param>
		/// <param name="currentPlayPosition">Current play position.</param>
		public void ToggleLyrics(string artistName, string title, int? duration, string entityId, long currentPlayPosition)
		{
			// Any state other than ShowLyrics starts a fetch. When shown, the toggle goes from
			// synced to full text and then to hidden. Full text and snippet go straight to hidden.
			if (LyricsVisibilityState != LyricsVisibility.ShowLyrics)
			{
				GetLyrics(artistName, title, duration, entityId);
			}
			else if (this.LyricsDisplay == LyricDisplayType.Synched && this.FullLyrics != null && this.FullLyrics.Any())
			{
				// Go to full text.
				this.Lyrics.SetEnabledState(false);
				this.LyricsDisplay = LyricDisplayType.Full;
			}
			else
			{
				// Hide the lyrics.
				this.HideLyrics();
			}
		}

		/// <summary>
		/// Update the lyrics.
		/// </summary>
		/// <param name="artistName">Name of the artist.</param>
		/// <param name="title">Title.</param>
		/// <param name="duration">The search request duration hint.</param>
		/// <param name="entityId">The search request entity id hint.</param>
		/// <param name="currentPlayPosition">Current play position.</param>
		public void Update(string artistName, string title, int? duration, string entityId, long currentPlayPosition)
		{
			// Tracks change only while the panel is open, so no fetch happens while it is hidden.
			if (LyricsVisibilityState == LyricsVisibility.ShowLyrics)
			{
				GetLyrics(artistName, title, duration, entityId);
			}
		}

		/// <summary>
		/// Generic network issue message.
		/// </summary>
		private void GenericNetworkUnavailableError()
		{
			this.ApplicationDispatcher.UiDispatch(
				() =>
				this.MessageBox.BeginShow(
					MusicClient.Translations.Resource.NetworkUnavailableErrorTitle,
					MusicClient.Translations.Resource.NetworkUnavailableErrorText,
					new[] { MusicClient.Translations.Resource.MessageBoxOkButton }));
		}

		/// <summary>
		/// Generic service error message.
		/// </summary>
		private void GenericServiceError()
		{
			this.ApplicationDispatcher.UiDispatch(
				() =>
				this.MessageBox.BeginShow(
					MusicClient.Translations.Resource.ServiceErrorTitle,
					MusicClient.Translations.Resource.ServiceErrorText,
					new[] { MusicClient.Translations.Resource.MessageBoxOkButton }));
		}

		/// <summary>
		/// Gets the lyrics.
		/// </summary>
		/// <param name="artistName">Name of the artist.</param>
		/// <param name="name">Name of the track.</param>
		/// <param name="duration">The duration of the track in seconds.</param>
		/// <param name="entityId">The Nokia Music EntityId of the track, if available.</param>
		private void GetLyrics(string artistName, string name, int? duration, string entityId)
		{
			// The failure callback runs only when the device is offline, and it shows the network
			// error.
			this.DeviceNetworkInformation.PerformOnlineOperation(
				() =>
				{
					// The searching state is set before the asynchronous fetch, so the panel shows
					// progress right away.
					this.LyricsDisplay = LyricDisplayType.Searching;
					this.LyricsVisibilityState = LyricsVisibility.ShowLyrics;
					// An async lambda assigned to Action cannot be awaited by its callers.
					// Exceptions from Populate are not observed here.
					System.Action getLyrics = async () =>
					{
						// Read when the fetch runs, so it reflects any sign-in that has just
						// completed.
						bool hasLyricsPlus = this.SignInManager.CurrentUser != null && SignInManager.CurrentUser.AccountState == AccountState.FullAccount;
						var request = new LyricsRequest()
						{
							ArtistName = artistName,
							TrackName = name,
							DurationInSeconds = duration,
							EntityId = entityId,
							HasLyricEntitlement = UserEntitlements.ShowLyrics.Current,
						};
						await this.Lyrics.Populate(request, hasLyricsPlus);
						// Runs only after Populate finishes, so the display type maps to the
						// loaded lyrics.
						this.StateChanged();
					};

					this.SignInManager.EnsureValidAuthenticatedSession(() =>
					{
						// If the user has bought Lyrics plus, show lyrics when the account is premium, otherwise sign-in to ensure we have the latest account status.
						if (ApplicationSettings.Contains("hasNokiaMusicPlusSubscription"))
						{
							// This assumes the user is non-null once the session has been ensured.
							if (SignInManager.CurrentUser.AccountState == AccountState.FullAccount)
							{
								getLyrics();
							}
							else
							{
								// Signs in to refresh an account state that may be stale before
								// fetching.
								SignInManager.PerformSecureOperation(
									(state, forced) => getLyrics(),
									(state, forced) =>
									{
										// Show an empty state if the user dismissed the sign in dialog
										if (state == SignedInState.NotSigned || state == SignedInState.SignedOut)
										{
											// A dismissed sign-in still fetches, which shows
											// whatever the user's entitlements allow.
											getLyrics();
										}
										else
										{
											// Any other sign-in failure shows the service error
											// and hides the panel.
											this.ApplicationDispatcher.UiDispatch(GenericServiceError);
											this.Reset(true);
										}
									}, false, true, true);
							}
						}
						else
						{
							getLyrics();
						}
					}, null /* No localized string, there is no common reason. */, false /* No re-prompt on PIN. */);
				},
				this.GenericNetworkUnavailableError);
		}

		/// <summary>
		/// state changed update stuff occurs here.
		/// </summary>
		private void StateChanged()
		{
			// Any state not listed here, including no result, maps to NotFound.
			switch (this.Lyrics.LyricsState)
			{
				case LyricsState.Available:
				{
					this.LyricsDisplay = LyricDisplayType.Full;
					break;
				}

				case LyricsState.Snippet:
				{
					this.LyricsDisplay = LyricDisplayType.Snippet;
					break;
				}

				case LyricsState.Synced:
				{
					this.LyricsDisplay = LyricDisplayType.Synched;
					break;
				}

				default:
				{
					this.LyricsDisplay = LyricDisplayType.NotFound;
					break;
				}
			}

			// These notifications cover properties that are computed from the freshly populated
			// lyrics.
			this.RaisePropertyChanged("LyricsProviderLabel");
			this.RaisePropertyChanged("LyricsVisibilityState");
			// This name differs from the LyricsDisplay property. The LyricsDisplay setter above
			// has already raised its own notification.
			this.RaisePropertyChanged("LyricDisplay");
			this.RaisePropertyChanged("FullLyrics");
            this.RaisePropertyChanged("Snippet");
            this.UpdateLyrics();
		}

		/// <summary>
		/// Notifies the update.
		/// </summary>
		private void UpdateLyrics()
		{
			this.RaisePropertyChanged("NextLines");
			this.RaisePropertyChanged("CurrentLine");
			this.RaisePropertyChanged("PreviousLine");
		}
	}
}
