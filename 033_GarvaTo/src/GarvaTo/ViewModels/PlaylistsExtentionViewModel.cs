/*
 * Base view model for screens that can add a song to a playlist. A target playlist id may arrive
 * in the navigation bundle; when it is non-empty the screen is in playlist mode, and
 * AddSongToPlaylist appends the song straight to that playlist if the playlister holds it.
 * Otherwise the song is passed on to a playlist screen chosen through the playlist helper. Helpers
 * are resolved from the Mvx container on the first add, and users without unlimited on-demand get
 * an upsell instead.
 */
using GarvaTo.ViewModels.Search;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Cloud;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Upsell;
using Nokia.Music.Types;
using GarvaTo.Utilities;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Notifications;
using GarvaTo.ViewModels.Playlists;

namespace GarvaTo.ViewModels
{
	public abstract class PlaylistsExtentionViewModel : BaseViewModel
	{
		#region Public Constants

		/// <summary>
		/// Bundle key used both when reading the id in InitFromBundle and when writing it in
		/// SaveStateToBundle.
		/// </summary>
		public const string SelectedPlaylistIdParameter = "SelectedPlaylistId";

		#endregion Public Constants
		#region Private Members

		private IOnDemandConfiguration _onDemandConfiguration;
		private IPlaylistHelper _playlistHelper;
		private IUpsellService _upsellService;
		private string _selectedPlaylistId;
		private bool _trackSearchIsInPlaylistMode;

		#endregion Private Members

		#region Public Properties

		public bool TrackSearchIsInPlaylistMode
		{
			get { return _trackSearchIsInPlaylistMode; }
			set { SetProperty(ref _trackSearchIsInPlaylistMode, value); }
		}

		#endregion Public Properties

		#region Protected Properties

		protected string SelectedPlaylistId
		{
			get
			{
				return _selectedPlaylistId;
			}
		}

		#endregion

		#region Private Methods

		protected override void InitFromBundle(IMvxBundle parameters)
		{
			base.InitFromBundle(parameters);

			if (!parameters.Data.TryGetValue(SelectedPlaylistIdParameter, out _selectedPlaylistId))
			{
				_selectedPlaylistId = null;
			}

			// An empty string counts as no playlist, so both a missing key and "" leave playlist
			// mode off.
			TrackSearchIsInPlaylistMode = !string.IsNullOrEmpty(_selectedPlaylistId);
		}

		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
			base.SaveStateToBundle(bundle);

			// Only a non-empty id is saved, matching the check in InitFromBundle, so a restored
			// screen returns in the same mode.
			if (!string.IsNullOrEmpty(_selectedPlaylistId))
			{
				bundle.Data.Add(new KeyValuePair<string, string>(SelectedPlaylistIdParameter, _selectedPlaylistId));
			}
		}

		protected Task AddSongToPlaylist(IPlaylistSong song)
		{
			// Must run first because the on-demand check below and AddSongToUndefinedPlaylist read
			// the lazily resolved fields.
			InitHelpersIfNecessary();

            NavigationAnalyticsCollector.RegisterControl(NavigationControl.AddToPlaylistButton);

			if (_onDemandConfiguration.IsUnlimitedOnDemandAllowed)
			{
				var playlister = Mvx.Resolve<IPlaylister>();

				// Playlist mode alone is not enough: the id must also match a playlist the
				// playlister currently lists, otherwise the song goes to
				// AddSongToUndefinedPlaylist, which carries the id on to the new-playlist screen.
				if (TrackSearchIsInPlaylistMode && playlister.Playlists.Any(x => x.DatabaseId == _selectedPlaylistId))
				{
					playlister.AddSongToPlaylist(_selectedPlaylistId, song);

					var nowPlayingPlaylist = PlayerModel.CurrentPlayable as UserPlaylistPlayable;

					if (nowPlayingPlaylist != null && nowPlayingPlaylist.Data.DatabaseId == _selectedPlaylistId)
					{
						// force a souce update in the mediaPlayerController so the spinner shows on search Results/Similar Artists and not the .SourceChanged event
						PlayerModel.SourceChanged();
					}

                    INotifications notificationService = Mvx.Resolve<INotifications>();
					var playlistToAddSongTo = playlister.Playlists.FirstOrDefault(x => x.DatabaseId == _selectedPlaylistId);

					string message = String.Format(Strings.Translation.C_PremiumPlaylistAddConfirmationBody, playlistToAddSongTo.Name);
					notificationService.ShowNotification(NotificationType.AddingSongToPlaylist, null, message);
				}
				else
				{
					return AddSongToUndefinedPlaylist(song);
				}
			}
			else
			{
				_upsellService.ShowOnDemandPlaylistUpsellIfApplicable();
			}

			// Every path except the undefined-playlist branch ends here with a no-op task, since
			// the work above is done synchronously.
			return TaskUtility.NoOperation();
		}

		/// <summary>
		/// Builds a bundle from the song; in playlist mode the id is added as
		/// NEW_PLAYLIST_DATABASE_ID and AddTracksNewPlaylistViewModel is shown, otherwise the
		/// helper decides which view model type to show.
		/// </summary>
		private Task AddSongToUndefinedPlaylist(IPlaylistSong song)
		{
			var playlistBundle = _playlistHelper.CreatePlaylistBundle(song);

			if (TrackSearchIsInPlaylistMode)
			{
				playlistBundle.Data.Add(new KeyValuePair<string, string>("NEW_PLAYLIST_DATABASE_ID", _selectedPlaylistId));
				ShowViewModel<AddTracksNewPlaylistViewModel>(playlistBundle);
			}
			else
			{
				var classType = _playlistHelper.GetViewModelTypeToShow();
				ShowViewModel(classType, playlistBundle);
			}

			return TaskUtility.NoOperation();
		}

		/// <summary>
		/// Resolves each dependency only while its field is still null, so every resolve happens at
		/// most once per instance.
		/// </summary>
		private void InitHelpersIfNecessary()
		{
			if (_playlistHelper == null)
			{
				_playlistHelper = Mvx.Resolve<IPlaylistHelper>();
			}

			if (_onDemandConfiguration == null)
			{
				_onDemandConfiguration = Mvx.Resolve<IOnDemandConfiguration>();
			}

			if (_upsellService == null)
			{
				_upsellService = Mvx.Resolve<IUpsellService>();
			}
		}

		#endregion
	}
}
