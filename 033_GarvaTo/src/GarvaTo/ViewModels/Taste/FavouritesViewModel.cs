using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cirrious.CrossCore.Exceptions;
using GarvaTo.Features;
using GarvaTo.Features.Account.Taste;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;

namespace GarvaTo.ViewModels.Taste
{
	/// <summary>
	/// Keeps a 6x6 grid of artist tiles and animates it. A master timer queues changes that add or
	/// remove an artist, and a UI timer applies one queued change at a time to Artists.
	/// </summary>
	public class FavouritesViewModel : BaseViewModel, IFavouritesViewModel
	{
		private const int MaxXValue = 6;
		private const int MaxYValue = 6;

		private const int CentreTopLeftNeighbour = 1;
		private const int CentreTopLeft = 2;
		private const int CentreBottomRight = 3;

		private const float EdgeEmptyThreshold = 0.4f;
		private const float InnerEmptyThreshold = 0.8f;
		private const float RemoveProportion = 0.25f;
		private const float BigArtistProportion = 0.8f;

		private readonly IFavouritiZer _favouritiZer;
		private readonly Features.IDispatcher _dispatcher;
		private readonly IRandom _rand;
		private readonly IRandomTimer _masterTimer;
		private readonly IRandomTimer _uiTimer;

		private ArtistTile[,] _artist = new ArtistTile[MaxXValue, MaxYValue];
		private List<Change> _changes = new List<Change>();

		/// <summary>
		/// One static lock guards the grid, the queued changes and Artists across the timer threads
		/// and the UI thread. It is shared by every instance of this class.
		/// </summary>
		private static readonly SemaphoreSlim InitLock = new SemaphoreSlim(1, 1);

		public FavouritesViewModel(IFavouritiZer favouritiZer, Features.IDispatcher dispatcher, IRandomFactory timer, IRandom rand)
		{
			_favouritiZer = favouritiZer;
			_dispatcher = dispatcher;
			_masterTimer = timer.Create();
			_uiTimer = timer.Create();
			_rand = rand;

			Artists = new OptimisedObservableCollection<ArtistTile>();
		}

		public OptimisedObservableCollection<ArtistTile> Artists { get; private set; }

		public void Pause()
		{
			if (_masterTimer != null)
			{
				Logger.Info(this, "Stop Timers");
				_masterTimer.Stop();
				_uiTimer.Stop();

				_masterTimer.Fired -= SwapFavourites;
				_uiTimer.Fired -= ProcessChanges;
			}
		}

		private void SwapFavourites(object sender, EventArgs e)
		{
			try
			{
				InitLock.Wait();

				// Bool(p) is true when NextDouble() exceeds p. With p = 0.25 an artist is added
				// about 75% of the time and removed about 25% of the time.
				if (_rand.Bool(RemoveProportion))
				{
					AddNewRandomArtist();
				}
				else
				{
					RemoveRandomArtist();
				}

				// Restarts the UI timer, which stops itself once it has drained every queued
				// change.
				_uiTimer.Resume();
			}
			finally
			{
				// Allow another task to run, or the lock will not be released
				InitLock.Release();
			}
		}

		private void RemoveRandomArtist()
		{
			// Picks one of the 36 cells. For example, linear 14 gives x = 14 % 6 = 2 and y = 14 /
			// 6 = 2.
			int linear = _rand.Next(MaxXValue * MaxYValue);
			int x = linear % MaxXValue;
			int y = linear / MaxYValue;

			if (!MakeEmpty(Tuple.Create(y, x), _rand))
			{
				return;
			}

			ArtistTile thisTile = _artist[y, x];
			// Cells that are already empty carry an artist with no id, so there is nothing to
			// remove.
			if (thisTile == null || string.IsNullOrEmpty(thisTile.Artist.Id))
			{
				return;
			}

			// A single blank tile is shared by every cell the removed artist covered.
			ArtistTile newTile = new ArtistTile { Artist = new Artist() };

			HashSet<Change> changes = new HashSet<Change>();
			changes.Add(new Change { X = y, Y = x, Tile = newTile });

			// A big artist covers four cells, so the blanking spreads to the other cells in its
			// block. Left and Right move the second index, and Top and Bottom move the first.
			if (thisTile.Section.HasFlag(TileSection.Left))
			{
				changes.Add(new Change { X = y, Y = x + 1, Tile = newTile });
			}
			else if (thisTile.Section.HasFlag(TileSection.Right))
			{
				changes.Add(new Change { X = y, Y = x - 1, Tile = newTile });
			}

			if (thisTile.Section.HasFlag(TileSection.Top))
			{
				// Iterates over a snapshot so the set can grow inside the loop. The HashSet drops
				// any duplicate changes.
				foreach (Change change in changes.ToArray())
				{
					changes.Add(new Change { X = change.X + 1, Y = change.Y, Tile = newTile });
				}
			}
			else if (thisTile.Section.HasFlag(TileSection.Bottom))
			{
				foreach (Change change in changes.ToArray())
				{
					changes.Add(new Change { X = change.X - 1, Y = change.Y, Tile = newTile });
				}
			}

			foreach (Change change in changes)
			{
				_changes.Add(change);
			}
		}

		private void AddNewRandomArtist()
		{
			bool makeBig = ShouldGoBig(_rand);
			// A big tile needs room for a 2x2 block, so the start is drawn from 0 to 4 and then
			// rounded by MultipleRound.
			int x = makeBig ? (_rand.Next(MaxXValue - 1)).MultipleRound(2) : _rand.Next(MaxXValue);
			int y = makeBig ? (_rand.Next(MaxYValue - 1)).MultipleRound(2) : _rand.Next(MaxYValue);

			// Avoid the 'user favourites' section
			if (x == CentreTopLeft || x == CentreBottomRight)
			{
				// Any start inside the centre 2x2 block is snapped to its top-left corner and made
				// big. This keeps that block as one tile.
				if (y == CentreTopLeft || y == CentreBottomRight)
				{
					x = y = CentreTopLeft;
					makeBig = true;
				}
			}

			// Picks a liked artist that has a thumbnail and is not already shown. When no such
			// artist is left, nothing is added.
			MusicItem artist = (!makeBig && MakeEmpty(Tuple.Create(x, y), _rand))
				                   ? new Artist()
				                   : Favourites.Where(f => f.Thumb200Uri != null)
				                               .Where(item =>
					                                      !Artists.Any(
						                                      a => a.NullOrValue(ar => ar.Artist) != null && a.Artist.Id == item.Id)).Random();

			if (artist?.Id != null)
			{
				foreach (Change change in FillGrid(x, y, artist, makeBig))
				{
					_changes.Add(change);
				}
			}
		}

		private void ProcessChanges(object sender, EventArgs args)
		{
			try
			{
				InitLock.Wait();

				// With nothing queued, the UI timer stops until SwapFavourites resumes it.
				if (_changes.Count == 0)
				{
					_uiTimer.Stop();
					return;
				}

				Change change = _changes.Random();
				// Turns the grid cell into a flat index in Artists. Row X is multiplied by 6, so
				// (2, 3) maps to 15.
				int index = change.X * MaxXValue + change.Y;
				ArtistTile newTile = change.Tile;

				// The lock is taken again inside the UI action, so the swap waits until this
				// handler has released it.
				_dispatcher.ToUiLazy(
					async () =>
					{
						try
						{
							await InitLock.WaitAsync();
							Artists.RemoveAt(index);
							Artists.Insert(index, newTile);
						}
						catch (Exception ex)
						{
							Logger.Debug(this, ex.Message);
						}
						finally
						{
							InitLock.Release();
						}
					});

				// The change is removed here, before the UI action runs, so the next tick cannot
				// pick it again.
				_changes.Remove(change);
			}
			finally
			{
				// Allow another task to run, or the lock will not be released
				InitLock.Release();
			}
		}

		public bool IsInitialised { get; private set; }

		public async Task<bool> InitialiseAsync()
		{
			try
			{
				await InitLock.WaitAsync();

				Logger.Info(this, "Start Timers");
			    // The master timer fires every 1700 to 2300 ms. The UI timer fires every 1000 ms.
			    _masterTimer.Start(2000, 300);
				_uiTimer.Start(1000, 0);

				// The grid is filled only when no tile has an artist id yet, so an existing grid
				// survives a pause and resume.
				if (!Artists.AnySafe(x => x.NullOrValue(a => a.Artist.Id) != null))
				{
                    await _favouritiZer.InitialiseAsync();
				    await PopulateArtists();
				}

				// Handlers are attached after the first fill. The lock held here also keeps early
				// timer ticks waiting until init finishes.
				_masterTimer.Fired += SwapFavourites;
				_uiTimer.Fired += ProcessChanges;

				IsInitialised = true;
			}
			catch (Exception exception)
			{
				Logger.Error(this, "Error occurred during FavouritesViewModel init.\n\n{0}", exception.ToLongString());
				IsInitialised = false;
			}
			finally
			{
				InitLock.Release();
			}

			return IsInitialised;
		}

		private async Task PopulateArtists()
		{
			if (!_favouritiZer.LikedArtists.AnySafe())
			{
				// No liked artists, so just null out our list. Only do this if we haven't initialised, it's pointless otherwise.
				if (!IsInitialised)
				{
					// Fills all 36 slots with the same empty tile instance.
					Artists.AddRange(Enumerable.Repeat(new ArtistTile { Artist = new Artist() }, MaxXValue * MaxYValue));
				}

				return;
			}

			// Populate the whole grid with our artists
			IEnumerable<MusicItem> favourites = Favourites;
			HashSet<Tuple<int, int>> options = new HashSet<Tuple<int, int>>(GetCoordinates());

			MusicItem start = favourites.First();
			IEnumerable<MusicItem> rest = favourites.Skip(1);

			/* We always start by putting the first artist in the center
			 * - - - - - 
			 * - - X - -
			 * - - - - - */
			FillGrid(CentreTopLeft, CentreTopLeft, start, true);
			// The centre 2x2 block is taken before the loop, so random placement can never overlap
			// it.
			UseCoords(options, CentreTopLeft, CentreTopLeft, true);

			/* Now we loop over all the other artists, choosing grid
			 * locations for them, while ensuring we always
			 * have some empty space around the edges, and always
			 * have more empty space in the outer section than the
			 * inner section */

			using (var enumerator = rest.GetEnumerator())
			{
				// Stops when the artists run out or no free cells are left. Cells left over stay
				// null in the grid.
				while (enumerator.MoveNext() && options.Any())
				{
					bool makeBig;
					Tuple<int, int> candidate = ChooseCoordinate(_rand, options, out makeBig);

					// Make sure we satisfy our empty constraints
					if (MakeEmpty(candidate, _rand))
					{
						// Leave this square empty, and stop if no space is left
						if (FillAnEmptySquare(candidate, options))
						{
							break;
						}

						// Otherwise choose something else
						candidate = options.Random();
					}

					// Can only make this artist big if the spaces around it are in the grid
					makeBig = makeBig && CanGoBig(candidate, options);
					FillGrid(candidate.Item1, candidate.Item2, enumerator.Current, makeBig);
					UseCoords(options, candidate.Item1, candidate.Item2, makeBig);
				}
			}

			// Cast flattens the 2D array row by row. This matches the X * 6 + Y index used in
			// ProcessChanges.
			List<ArtistTile> newArtists = _artist.Cast<ArtistTile>().ToList();
			// The caller already holds InitLock while awaiting this UI action, so the action
			// must not take it again.
			await _dispatcher.ToUiLazyAsync(async () =>
				{
					Artists.ReplaceWith(newArtists);
				});

		}

		private Tuple<int, int> ChooseCoordinate(IRandom rand,
			IEnumerable<Tuple<int, int>> coords, out bool makeBig)
		{
			makeBig = ShouldGoBig(rand);
			if (!makeBig)
			{
				// If we're not making this artist big, choose anywhere
				return coords.Random();
			}

			// We want to make big artists top-left tiles, or they have
			// top-right tiles to their left, or bottom right to the top
			return coords.Random(2);
		}

		/// <summary>
		/// Marks the candidate cell as empty. Returns true when that used up the last free cell.
		/// </summary>
		private bool FillAnEmptySquare(Tuple<int, int> candidate, HashSet<Tuple<int, int>> coords)
		{
			FillGrid(candidate.Item1, candidate.Item2, new Artist(), false);
			UseCoords(coords, candidate.Item1, candidate.Item2, false);

			// If there were no coords left, we're done
			if (!coords.Any())
			{
				return true;
			}

			return false;
		}

		private IEnumerable<MusicItem> Favourites
		{
			// ToList takes a fresh snapshot of the liked artists on each read.
			get { return _favouritiZer.LikedArtists.ToList(); }
		}

		/// <summary>
		/// Edge rows and columns (0 or 5) are left empty 60% of the time. Cells at 1 or 4 are left
		/// empty 20% of the time. The four centre cells are never left empty.
		/// </summary>
		private bool MakeEmpty(Tuple<int, int> candidate, IRandom rand)
		{
			// Empty space around edges (0 or 5) has a given probability of being empty,
			// and tiles at 1 or 4 have a smaller one
			return ((candidate.Item1 == 0 || candidate.Item1 == 5 ||
					 candidate.Item2 == 0 || candidate.Item2 == 5) &&
					rand.NextDouble() > EdgeEmptyThreshold)
				   ||
				   ((candidate.Item1 == 1 || candidate.Item1 == 4 ||
					 candidate.Item2 == 1 || candidate.Item2 == 4) &&
					rand.NextDouble() > InnerEmptyThreshold);
		}

		// We fill four grid tiles if we're drawing an 'extra-large' artist
		// Only certain grid tiles are allowed to be the top left corner
		// of a 4-tile artist block
		// If they're not in the tile map, N/A
		private bool CanGoBig(Tuple<int, int> candidate, HashSet<Tuple<int, int>> coords)
		{
			// Big tiles must start on even coordinates
			if (((candidate.Item1 % 2) + (candidate.Item2 % 2)) != 0)
			{
				return false;
			}

			Tuple<int, int> topLeft = candidate;
			Tuple<int, int> topRight = Tuple.Create(candidate.Item1 + 1, candidate.Item2);
			Tuple<int, int> bottomRight = Tuple.Create(candidate.Item1 + 1, candidate.Item2 + 1);
			Tuple<int, int> bottomLeft = Tuple.Create(candidate.Item1, candidate.Item2 + 1);

			return coords.Contains(topLeft) && coords.Contains(topRight) && coords.Contains(bottomLeft) &&
				   coords.Contains(bottomRight);
		}

		private bool ShouldGoBig(IRandom rand)
		{
			// So we should actively wish to have big tiles some of the time!
			return rand.Bool(BigArtistProportion);
		}

		private void UseCoords(HashSet<Tuple<int, int>> coords, int x, int y, bool isBig)
		{
			if (isBig)
			{
				// If it's big we need to remove topLeft, bottomLeft, bottomRight and topRight
				coords.Remove(Tuple.Create(x, y));
				coords.Remove(Tuple.Create(x + 1, y));
				coords.Remove(Tuple.Create(x, y + 1));
				coords.Remove(Tuple.Create(x + 1, y + 1));
			}
			else
			{
				coords.Remove(Tuple.Create(x, y));
			}
		}

		/// <summary>
		/// X and Y are the two array indices of _artist, in that order.
		/// </summary>
		private struct Change
		{
			public int X;
			public int Y;
			public ArtistTile Tile;
		}

		/// <summary>
		/// Writes the tiles into _artist and returns the matching changes. PopulateArtists ignores
		/// the returned changes, and AddNewRandomArtist queues them.
		/// </summary>
		private IEnumerable<Change> FillGrid(int x, int y, MusicItem artist, bool isBig)
		{
			List<Change> changes = new List<Change>();

			if (isBig)
			{
				_artist[x, y] = new ArtistTile { Artist = artist, Section = TileSection.TopLeft };
				_artist[x + 1, y] = new ArtistTile { Artist = artist, Section = TileSection.BottomLeft };
				_artist[x, y + 1] = new ArtistTile { Artist = artist, Section = TileSection.TopRight };
				_artist[x + 1, y + 1] = new ArtistTile { Artist = artist, Section = TileSection.BottomRight };

				changes.Add(new Change { X = x, Y = y, Tile = _artist[x, y] });
				changes.Add(new Change { X = x + 1, Y = y, Tile = _artist[x + 1, y] });
				changes.Add(new Change { X = x, Y = y + 1, Tile = _artist[x, y + 1] });
				changes.Add(new Change { X = x + 1, Y = y + 1, Tile = _artist[x + 1, y + 1] });
			}
			else
			{
				_artist[x, y] = new ArtistTile { Artist = artist, Section = TileSection.Full };

				changes.Add(new Change { X = x, Y = y, Tile = _artist[x, y] });
			}

			return changes;
		}

		private IEnumerable<Tuple<int, int>> GetCoordinates()
		{
			for (int i = 0; i < MaxXValue; ++i)
			{
				for (int j = 0; j < MaxYValue; ++j)
				{
					yield return Tuple.Create(i, j);
				}
			}
		}
	}
	public interface IRandom
	{
		int Next(int max);
		double NextDouble();
		bool Bool(float? removeProportion);
	}

	public class RandomGenerator : IRandom
	{
		private Random _rand = new Random();

		public int Next(int max)
		{
			return _rand.Next(max);
		}

		public double NextDouble()
		{
			return _rand.NextDouble();
		}

		/// <summary>
		/// A null proportion gives a 50/50 result.
		/// </summary>
		public bool Bool(float? removeProportion)
		{
			float value = removeProportion ?? 0.5f;
			return _rand.NextDouble() > value;
		}
	}

	public interface IRandomFactory
	{
		IRandomTimer Create();
	}

	public class RandomFactory : IRandomFactory
	{
		public IRandomTimer Create()
		{
			return new RandomTimer();
		}
	}

	public interface IRandomTimer
	{
		event EventHandler Fired;
		void Start(int average, int deviation);
		void Resume();
		void Stop();
	}

	public class RandomTimer : IRandomTimer
	{
		public event EventHandler Fired;
		private Random _rand;
		private CancellationTokenSource _cancel;

		private int _minimum;
		private int _range;

		public RandomTimer()
		{
			_rand = new Random();
		}

		public void Start(int average, int deviation)
		{
			// With average 2000 and deviation 300, each delay is drawn from 1700 to 2299 ms. A
			// deviation of 0 gives Next(0), which is 0, so the delay is fixed.
			_minimum = average - deviation;
			_range = deviation * 2;
			DoStart();
		}

		private void DoStart()
		{
			// A second start is ignored while a loop is running. Resume relies on this.
			if (_cancel != null)
			{
				return;
			}

			var cancel = new CancellationTokenSource();
			_cancel = cancel;

			try
			{
                Task.Run(async () =>
			    {
			        while (!cancel.IsCancellationRequested)
			        {
			            await Task.Delay(_minimum + _rand.Next(_range));
			            if (!cancel.IsCancellationRequested)
			            {
			                Fired.SafeInvoke(this, EventArgs.Empty);
			            }
			        }

			        // Clearing the source after cancellation lets a later Resume or Start begin a
			        // new loop.
			        Interlocked.CompareExchange(ref _cancel, null, cancel);
			    }, cancel.Token);
			}
			catch (TaskCanceledException)
			{
			}
			
		}

		public void Resume()
		{
			DoStart();
		}

		public void Stop()
		{
			CancellationTokenSource cancel = Interlocked.Exchange(ref _cancel, null);
			if (cancel != null)
			{
				cancel.Cancel();
			}
		}
	}
}
