/*
 * Drives the add and remove favourite controls for the artist that IMoreFromArtist currently
 * shows. IsFavourited is a three-state flag: null while favourites are loading or when no artist
 * is set, otherwise the favouriter's answer. CheckForUpdates recomputes the flags when the artist
 * changes, when user favourites change, after each add or remove, and during InitialiseAsync.
 * UpdateMessageText formats the flyout texts from the artist's name.
 */
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Favourites;
using Nokia.Entertainment.Music.Client.Models.MoreFromArtist;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Platform;
using Nokia.Music.Types;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Nokia.Entertainment.Music.Client.ViewModels.Favourites
{
	internal sealed class FavouriteControlViewModel : ViewModelBase
	{
		private bool _isAutoFavourited;

		private string _artistAddedHeading;

		private string _artistRemovedBodyText;

		private string _artistRemovedHeading;

		private IFavouriter _favouriter;

		/// <summary>
		/// Null means unknown: either favourites are being refreshed or there are no artist
		/// details.
		/// </summary>
		private bool? _isFavourited;

		private IMoreFromArtist _moreFromArtist;

		public ICommand AddFavouriteArtistCommand
		{
			get;
			private set;
		}

		public ICommand RemoveFavouriteArtistCommand
		{
			get;
			private set;
		}

		[Inject]
		public IFavouriter Favouriter
		{
			private get
			{
				return this._favouriter;
			}
			set
			{
				this._favouriter = value;
				// Changes to user favourites made elsewhere re-run CheckForUpdates, so the control
				// stays in step with them.
				this._favouriter.UserFavouritesChanged += new Action(this.OnUserFavouritesChanged);
			}
		}

		[Inject]
		public IMoreFromArtist MoreFromArtist
		{
			private get
			{
				return this._moreFromArtist;
			}
			set
			{
				this._moreFromArtist = value;
				this._moreFromArtist.ArtistChanged += new Action(this.OnArtistChanged);
			}
		}

		public bool IsAutoFavourited
		{
			get
			{
				return this._isAutoFavourited;
			}
			private set
			{
				base.SetProperty<bool>(ref this._isAutoFavourited, value, "IsAutoFavourited");
			}
		}

		public bool? IsFavourited
		{
			get
			{
				return this._isFavourited;
			}
			private set
			{
				base.SetProperty<bool?>(ref this._isFavourited, value, "IsFavourited");
			}
		}

		public string ArtistAddedHeading
		{
			get
			{
				return this._artistAddedHeading;
			}
			private set
			{
				base.SetProperty<string>(ref this._artistAddedHeading, value, "ArtistAddedHeading");
			}
		}

		public string ArtistRemovedHeading
		{
			get
			{
				return this._artistRemovedHeading;
			}
			private set
			{
				base.SetProperty<string>(ref this._artistRemovedHeading, value, "ArtistRemovedHeading");
			}
		}

		public string ArtistRemovedBodyText
		{
			get
			{
				return this._artistRemovedBodyText;
			}
			private set
			{
				base.SetProperty<string>(ref this._artistRemovedBodyText, value, "ArtistRemovedBodyText");
			}
		}

		public FavouriteControlViewModel(IDispatcher dispatcher) : base(dispatcher)
		{
			this.AddFavouriteArtistCommand = new DelegateCommand(new Action(this.OnAddFavouriteArtistCommand), null);
			this.RemoveFavouriteArtistCommand = new DelegateCommand(new Action(this.OnRemoveFavouriteArtistCommand), null);
		}

		public async Task InitialiseAsync()
		{
			// Cleared before the refresh so bindings show an undetermined state until
			// UpdateFavouritesAsync completes.
			this.IsFavourited = null;
			await this.Favouriter.UpdateFavouritesAsync();
			// CheckForUpdates runs before UpdateMessageText because the removed-body text depends
			// on IsAutoFavourited.
			this.CheckForUpdates();
			this.UpdateMessageText();
		}

		private async void OnAddFavouriteArtistCommand()
		{
			if (this.MoreFromArtist.ArtistDetails != null)
			{
				// The flyout texts are set before the add, from the IsAutoFavourited value of the
				// last check. The flags are then recomputed after the awaited change.
				this.UpdateMessageText();
				await this.Favouriter.AddAsync(this.MoreFromArtist.ArtistDetails);
				this.CheckForUpdates();
			}
		}

		private async void OnRemoveFavouriteArtistCommand()
		{
			if (this.MoreFromArtist.ArtistDetails != null)
			{
				// As with add, the texts are built from the state before the removal, and the
				// flags are recomputed once it finishes.
				this.UpdateMessageText();
				await this.Favouriter.RemoveAsync(this.MoreFromArtist.ArtistDetails);
				this.CheckForUpdates();
			}
		}

		private void OnArtistChanged()
		{
			this.CheckForUpdates();
		}

		public void CheckForUpdates()
		{
			if (this.MoreFromArtist.ArtistDetails != null)
			{
				this.IsFavourited = this.Favouriter.IsFavourite(this.MoreFromArtist.ArtistDetails);
				this.IsAutoFavourited = this.Favouriter.IsAutoFavourite(this.MoreFromArtist.ArtistDetails);
				return;
			}
			// With no artist, IsAutoFavourited keeps its last value and only IsFavourited is
			// reset.
			this.IsFavourited = null;
		}

		private void OnUserFavouritesChanged()
		{
			this.CheckForUpdates();
		}

		private void UpdateMessageText()
		{
			if (this.MoreFromArtist.ArtistDetails != null)
			{
				this.ArtistAddedHeading = string.Format(Translation.ArtistPageArtistFavouriteAddedFlyoutHeading, new object[]
				{
					this.MoreFromArtist.ArtistDetails.Name
				});
				this.ArtistRemovedHeading = string.Format(Translation.ArtistPageArtistFavouriteRemovedFlyoutBody, new object[]
				{
					this.MoreFromArtist.ArtistDetails.Name
				});
				// An auto-favourited artist gets a removal message that includes the artist's
				// name. Otherwise a fixed translated message is used.
				this.ArtistRemovedBodyText = (this.IsAutoFavourited ? string.Format(Translation.ArtistPageArtistFavouriteAddedForYouRemovedFlyoutMessage, new object[]
				{
					this.MoreFromArtist.ArtistDetails.Name
				}) : Translation.ArtistPageArtistFavouriteRemovedFlyoutMessage);
			}
		}
	}
}
