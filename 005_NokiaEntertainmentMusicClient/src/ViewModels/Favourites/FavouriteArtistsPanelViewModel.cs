/*
 * A view model for a panel that lists favourite artists and lets the user select several of them
 * for app-bar actions such as delete. When the favourite artists collection changes, it reattaches
 * a SelectedChanged handler to each FavouriteArtist in it, and those handlers raise
 * SelectionChanged for the app bar. The add command opens the artist picker. A
 * FavouriteArtistPickedEvent from the event aggregator then adds that artist and closes the
 * picker, and closing publishes FavouritePickerDismissedEvent. For this to work, EventAggregator
 * must be injected before the picker is closed, and Favouriter before any collection change it
 * should track.
 */
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Favourites;
using Nokia.Entertainment.Music.Client.Models.Favourites.Database;
using Nokia.Entertainment.Music.Client.PubSub;
using Nokia.Music.Features.Platform;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Nokia.Entertainment.Music.Client.ViewModels.Favourites
{
	internal sealed class FavouriteArtistsPanelViewModel : ViewModelBase, IAppBarSelectable, Nokia.Entertainment.Music.Client.PubSub.IHandle<FavouriteArtistPickedEvent>, Nokia.Entertainment.Music.Client.PubSub.IHandle
	{
		/// <summary>
		/// Holds the artists whose SelectedChanged event this instance is handling, so those
		/// handlers can be detached before the list is rebuilt.
		/// </summary>
		private readonly List<FavouriteArtist> _observations;

		private IFavouriter _favouriter;

		/// <summary>
		/// Lets LoadData initialise the data context at most once. The flag is set before the
		/// await, so a second call made during initialisation returns at once.
		/// </summary>
		private bool _loadCalled;

		private bool _showArtistPicker;

		private IEventAggregator _eventAggregator;

		public ICommand AddFavouriteArtistCommand
		{
			get;
			private set;
		}

		public ICommand GoToArtistCommand
		{
			get;
			private set;
		}

		[Inject]
		public IFavouriter Favouriter
		{
			get
			{
				return this._favouriter;
			}
			set
			{
				this._favouriter = value;
				// Only later changes to the collection attach selection handlers. Artists already
				// present when this setter runs are not observed until the first CollectionChanged
				// event.
				this._favouriter.FavouriteArtists.CollectionChanged += new NotifyCollectionChangedEventHandler(this.OnFavouriteArtistsCollectionChanged);
			}
		}

		[Inject]
		public IFavouritesDataContext FavouritesDataContext
		{
			private get;
			set;
		}

		[Inject]
		public IAppBarVisibility AppBarVisibility
		{
			private get;
			set;
		}

		[Inject]
		public IEventAggregator EventAggregator
		{
			get
			{
				return this._eventAggregator;
			}
			set
			{
				this._eventAggregator = value;
				if (value != null)
				{
					this._eventAggregator.Subscribe(this);
				}
			}
		}

		public bool ShowArtistPicker
		{
			get
			{
				return this._showArtistPicker;
			}
			set
			{
				this._showArtistPicker = value;
				// Any assignment of false publishes the dismissed event, even when the picker was
				// already hidden.
				if (!this._showArtistPicker)
				{
					this.EventAggregator.Publish(new FavouritePickerDismissedEvent());
				}
				base.OnPropertyChanged("ShowArtistPicker");
			}
		}

		public IEnumerable<FavouriteArtist> SelectedArtists
		{
			get
			{
				// Reads a snapshot of the collection. Items that are not FavouriteArtist are
				// dropped, and the Where filter runs lazily over that snapshot.
				return from x in this.Favouriter.FavouriteArtists.OfType<FavouriteArtist>().ToList<FavouriteArtist>()
				where x.IsSelected
				select x;
			}
		}

		public bool ShowOffline
		{
			get;
			private set;
		}

		public bool ShowRefresh
		{
			get;
			private set;
		}

		public bool ShowPin
		{
			get;
			private set;
		}

		public bool ShowUnPin
		{
			get;
			private set;
		}

		public bool CanPlaySelected
		{
			get;
			private set;
		}

		public bool CanQueueSelected
		{
			get;
			private set;
		}

		public bool ShowDelete
		{
			get
			{
				// Counts every IFavouriteItem, so a selected item that is not a FavouriteArtist
				// enables delete even though SelectedArtists would skip it.
				return this.Favouriter.FavouriteArtists.Any((IFavouriteItem x) => x.IsSelected);
			}
		}

		public async Task DeleteAsync()
		{
			// The selection is copied into a list first, so the set of artists to remove is fixed
			// before any removal starts.
			List<FavouriteArtist> artistsToRemove = new List<FavouriteArtist>();
			artistsToRemove.AddRange(this.SelectedArtists);
			using (List<FavouriteArtist>.Enumerator enumerator = artistsToRemove.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FavouriteArtist item = enumerator.Current;
					string name = item.Name;
					string id = item.Id;
					// An artist is skipped only when both name and id are blank; either one alone
					// is enough to build the removal request.
					if (!string.IsNullOrWhiteSpace(name) || !string.IsNullOrWhiteSpace(id))
					{
						// Removals are awaited one after another, in selection order.
						await this.Favouriter.RemoveAsync(new Nokia.Music.Types.Artist
						{
							Id = id,
							Name = name
						});
					}
				}
			}
		}

		public Task OfflineAsync()
		{
			return null;
		}

		public Task RefreshAsync()
		{
			return null;
		}

		public Task PinAsync()
		{
			return null;
		}

		public Task UnPinAsync()
		{
			return null;
		}

		public Task PlaySelectionAsync()
		{
			return null;
		}

		public Task QueueSelectionAsync()
		{
			return null;
		}

		public int SelectedCount
		{
			get
			{
				List<FavouriteArtist> favouriteArtists = this.Favouriter.FavouriteArtists.OfType<FavouriteArtist>().ToList<FavouriteArtist>();
				return favouriteArtists.Count((FavouriteArtist x) => x.IsSelected);
			}
		}

		public event Action SelectionChanged;

		public event Action ClearSelections;

		public void DeselectAll()
		{
			// Each item is deselected before ClearSelections is raised, so listeners see the
			// cleared state.
			foreach (IFavouriteItem current in this.Favouriter.FavouriteArtists)
			{
				current.IsSelected = false;
			}
			if (this.ClearSelections != null)
			{
				this.ClearSelections();
			}
		}

		public FavouriteArtistsPanelViewModel(IDispatcher dispatcher) : base(dispatcher)
		{
			this.AddFavouriteArtistCommand = new DelegateCommand(new Action(this.OnAddFavouriteArtistCommand), null);
			this.GoToArtistCommand = new DelegateCommand<IFavouriteItem>(new Action<IFavouriteItem>(this.OnGoToArtistCommand), null);
			this._observations = new List<FavouriteArtist>();
		}

		private void OnFavouriteArtistsCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
		{
			// Records whether any of the artists being replaced was selected. If one was,
			// listeners are told the selection changed, because selected items may have left the
			// collection.
			bool anyWasSelected = false;
			foreach (FavouriteArtist current in this._observations)
			{
				// Handlers are detached before the list is cleared, so artists removed from the
				// collection stop reporting selection changes to this panel.
				current.SelectedChanged -= new Action(this.OnSelectedChanged);
				if (current.IsSelected)
				{
					anyWasSelected = true;
				}
			}
			this._observations.Clear();
			foreach (IFavouriteItem favouriteItem in this.Favouriter.FavouriteArtists)
			{
				FavouriteArtist favouriteArtist = favouriteItem as FavouriteArtist;
				if (favouriteArtist != null)
				{
					this._observations.Add(favouriteArtist);
					favouriteArtist.SelectedChanged += new Action(this.OnSelectedChanged);
				}
			}
			// For example, if one of three observed artists was selected and it gets removed,
			// SelectionChanged fires once here, and SelectedCount then reads zero.
			if (anyWasSelected)
			{
				this.OnSelectedChanged();
			}
		}

		private void OnSelectedChanged()
		{
			if (this.SelectionChanged != null)
			{
				this.SelectionChanged();
			}
		}

		private void OnAddFavouriteArtistCommand()
		{
			this.ShowArtistPicker = true;
		}

		private void OnGoToArtistCommand(IFavouriteItem favouriteItem)
		{
			// Navigation needs both id and name, which is stricter than DeleteAsync, where either
			// one is enough.
			if (favouriteItem == null || string.IsNullOrEmpty(favouriteItem.Id) || string.IsNullOrEmpty(favouriteItem.Name))
			{
				return;
			}
			base.OnGoToMoreFromArtistCommandCore(favouriteItem.Id, favouriteItem.Name, null);
		}

		public async Task LoadData()
		{
			if (!this._loadCalled)
			{
				this._loadCalled = true;
				await this.FavouritesDataContext.InitialiseAsync();
			}
		}

		public void Handle(FavouriteArtistPickedEvent message)
		{
			// Only Id and Name are copied from the picked artist. The add is started but not
			// awaited before the picker is hidden.
			this.Favouriter.AddAsync(new Nokia.Music.Types.Artist
			{
				Id = message.Artist.Id,
				Name = message.Artist.Name
			});
			this.ShowArtistPicker = false;
		}
	}
}
