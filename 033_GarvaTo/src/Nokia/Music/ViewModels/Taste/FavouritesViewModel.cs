/*
 * Animates a 6-by-6 grid of liked-artist tiles, where each favourite fills either one cell or a
 * 2-by-2 block. InitialiseAsync builds a private grid array from the liked artists, with the first
 * one placed big in the centre block. It pushes that array to the bound Artists collection and
 * then hooks two timers. Each master tick adds or blanks a random tile in the array and queues
 * Change records; each UI tick applies one random queued change to Artists on the UI thread, and
 * the UI timer stops once the queue is empty. A static semaphore serialises initialisation and
 * both handlers, and Pause unhooks the timers so a later InitialiseAsync can attach them again.
 */
namespace Nokia.Music.ViewModels.Taste
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Cirrious.CrossCore.Exceptions;
    using Cirrious.MvvmCross.ViewModels;
    using Nokia.Music.Features;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Account.Taste;
    using Nokia.Music.Features.Extensions;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Features.Utilities.Collections;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.Types;

    /// <summary>
    /// FavouritiZerViewModel.
    /// </summary>
    public class FavouritesViewModel : MvxViewModel, IFavouritesViewModel, IInitialisable
    {
        /// <summary>
        /// Static, so it is shared by every instance of this view model. InitialiseAsync, both
        /// timer handlers and the UI-thread delegate in ProcessChanges take it before they touch
        /// the grid array, the change queue or Artists.
        /// </summary>
        private static readonly SemaphoreSlim InitLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// The x value of the bottom right. This means there are 0..5 possible x values.
        /// </summary>
        private const int MaxXValue = 6;

        /// <summary>
        /// The y value of the bottom right. This means there are 0..5 possible y values.
        /// </summary>
        private const int MaxYValue = 6;

        /// <summary>
        /// Offset to the tile below the top left tile.
        /// </summary>
        private const int CentreTopLeftNeighbour = 1 << 0;

        /// <summary>
        /// Offset to the tile with the top left corner.
        /// </summary>
        private const int CentreTopLeft = 1 << 1;

        /// <summary>
        /// Offset to the tile with the bottom right corner.
        /// </summary>
        private const int CentreBottomRight = 3;

        /// <summary>
        /// The empty position threshold for the edge tiles.
        /// </summary>
        private const float EdgeEmptyThreshold = 0.4f;

        /// <summary>
        /// The empty position threshold for the internal tiles.
        /// </summary>
        private const float InnerEmptyThreshold = 0.8f;

        /// <summary>
        /// The proportion of changes to remove.
        /// </summary>
        private const float RemoveProportion = 0.25f;

        /// <summary>
        /// The proportion used when deciding whether a tile should be big.
        /// </summary>
        private const float BigArtistProportion = 0.8f;

        private readonly IFavouritiZer _favouritiZer;
        private readonly IDispatcher _dispatcher;
        private readonly IRandom _rand;
        /// <summary>
        /// Drives SwapFavourites, which edits the grid array and queues changes without touching
        /// Artists.
        /// </summary>
        private readonly IRandomTimer _masterTimer;
        /// <summary>
        /// Drives ProcessChanges; SwapFavourites resumes it on every tick, and it stops itself when
        /// no changes are queued.
        /// </summary>
        private readonly IRandomTimer _uiTimer;
        /// <summary>
        /// Indexed [row, column]: FillGrid puts a big tile's top-left at [r, c], its top-right at
        /// [r, c + 1] and its bottom-left at [r + 1, c]. Cells that were never filled stay null.
        /// </summary>
        private ArtistTile[,] _artist = new ArtistTile[MaxXValue, MaxYValue];
        /// <summary>
        /// Pending per-cell updates not yet shown in Artists. Several entries for the same cell can
        /// be queued at once, and they are applied in random order.
        /// </summary>
        private List<Change> _changes = new List<Change>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FavouritesViewModel"/> class.
        /// </summary>
        /// <param name="favouritiZer">
        /// The favouritiZer Manager.
        /// </param>
        /// <param name="dispatcher">
        /// The dispatcher for making calls on the UI thread.
        /// </param>
        /// <param name="timer">
        /// The timer factory.
        /// </param>
        /// <param name="rand">
        /// The random number generator.
        /// </param>
        public FavouritesViewModel(IFavouritiZer favouritiZer, IDispatcher dispatcher, IRandomFactory timer, IRandom rand)
        {
            this._favouritiZer = favouritiZer;
            this._dispatcher = dispatcher;
            // Two timers from the factory, one producing changes and one draining them, so the
            // visible grid changes one cell per UI tick.
            this._masterTimer = timer.Create();
            this._uiTimer = timer.Create();
            this._rand = rand;
            this.Artists = new OptimisedObservableCollection<ArtistTile>();
        }

        /// <summary>
        /// Gets the Artists property.
        /// </summary>
        public OptimisedObservableCollection<ArtistTile> Artists { get; private set; }

        /// <summary>
        /// Pauses this instance.
        /// </summary>
        public void Pause()
        {
            if (this._masterTimer != null)
            {
                Logger.Info(this, "Stop Timers");
                this._masterTimer.Stop();
                this._uiTimer.Stop();
                // Unsubscribing pairs with the += in InitialiseAsync, so Pause followed by
                // InitialiseAsync leaves each handler attached once.
                this._masterTimer.Fired -= this.SwapFavourites;
                this._uiTimer.Fired -= this.ProcessChanges;
            }
        }

        private void SwapFavourites(object sender, EventArgs e)
        {
            // Only mutate from one worker thread at a time
            try
            {
                InitLock.Wait();

                // When the Bool draw at RemoveProportion succeeds a tile is added; otherwise one
                // is blanked.
                if (this._rand.Bool(RemoveProportion))
                {
                    this.AddNewRandomArtist();
                }
                else
                {
                    this.RemoveRandomArtist();
                }

                // Restarts draining, because ProcessChanges stopped the UI timer when the queue
                // last ran dry.
                this._uiTimer.Resume();
            }
            finally
            {
                InitLock.Release();
            }
        }

        private void RemoveRandomArtist()
        {
            // The draw is turned into a row and a column: row is position / 6 and column is
            // position % 6, so the x and y locals appear swapped below. For example, 15 gives x =
            // 3, y = 2 and the cell [2, 3].
            var position = this._rand.Next(36);
            var x = position % MaxXValue;
            var y = position / MaxYValue;

            // Note that MakeEmpty can return false
            if (this.MakeEmpty(Tuple.Create(y, x), this._rand))
            {
                var clickedArtist = this._artist[y, x];
                // Stops when the cell was never filled or already shows a blank artist.
                if (clickedArtist == null || String.IsNullOrEmpty(clickedArtist.Artist.Id))
                {
                    return;
                }

                var blankArtist = new ArtistTile { Artist = new Artist() };

                // A set, so the same cell is not queued twice by the expansion below.
                var changes = new HashSet<Change>();
                changes.Add(new Change { X = y, Y = x, Tile = blankArtist });
                // Adds the horizontal partner of a half-width section: Left pairs with the next
                // column, Right with the previous one.
                if (clickedArtist.Section.HasFlag(TileSection.Left))
                {
                    changes.Add(new Change { X = y, Y = x + CentreTopLeftNeighbour, Tile = blankArtist });
                }
                else if (clickedArtist.Section.HasFlag(TileSection.Right))
                {
                    changes.Add(new Change { X = y, Y = x - CentreTopLeftNeighbour, Tile = blankArtist });
                }

                if (clickedArtist.Section.HasFlag(TileSection.Top))
                {
                    // Iterates over a snapshot, because adding to the set while enumerating it
                    // would throw. A Top section doubles the row downwards; for a top-left tile at
                    // [0, 0], {[0,0],[0,1]} becomes the whole block through [1,1].
                    foreach (var candidate in changes.ToArray())
                    {
                        changes.Add(new Change { X = candidate.X + CentreTopLeftNeighbour, Y = candidate.Y, Tile = blankArtist });
                    }
                }
                else if (clickedArtist.Section.HasFlag(TileSection.Bottom))
                {
                    foreach (var candidate in changes.ToArray())
                    {
                        changes.Add(new Change { X = candidate.X - CentreTopLeftNeighbour, Y = candidate.Y, Tile = blankArtist });
                    }
                }

                foreach (var c in changes)
                {
                    this._changes.Add(c);
                }
            }
        }

        private void AddNewRandomArtist()
        {
            var goBig = this.ShouldGoBig(this._rand);
            var x = goBig ? this._rand.Next(MaxXValue - 1).MultipleRound(2) : this._rand.Next(MaxXValue);
            var y = goBig ? this._rand.Next(MaxYValue - 1).MultipleRound(2) : this._rand.Next(MaxYValue);

            // Any hit in the centre rows and columns 2–3 is redirected to a big tile at [2, 2],
            // keeping the centre block as the single big tile PopulateArtists put there.
            if ((x == 2 || x == 3) && (y == 2 || y == 3))
            {
                x = 2;
                y = 2;
                goBig = true;
            }

            // MakeEmpty is evaluated, and a random draw used, only for small tiles. Otherwise a
            // liked artist with a thumbnail that is not already on screen is picked.
            MusicItem newArtist = (goBig == false && this.MakeEmpty(Tuple.Create(x, y), this._rand)) ?
                (MusicItem)(new Artist())
                : this.Favourites
                        .Where(f => f.Thumb200Uri != null)
                        .Where(item => !this.Artists.Any(a => a.NullOrValue(ar => ar.Artist) != null && a.Artist.Id == item.Id))
                        .Random();

            // Only items with an Id are written; a null pick leaves the grid and the queue
            // unchanged.
            if (newArtist != null && newArtist.Id != null)
            {
                var changes = this.FillGrid(x, y, newArtist, goBig);

                foreach (var c in changes)
                {
                    this._changes.Add(c);
                }
            }
        }

        private void ProcessChanges(object sender, EventArgs args)
        {
            // Only mutate from one worker thread at a time
            try
            {
                InitLock.Wait();

                // Stopping here makes the UI timer idle until SwapFavourites resumes it.
                if (this._changes.Count == 0)
                {
                    this._uiTimer.Stop();
                    return;
                }

                var change = this._changes.Random();
                // Flattens [row, column] the same way a 2D array enumerates, e.g. X = 3, Y = 4
                // gives index 22.
                var index = change.X * MaxYValue + change.Y;
                var newTile = change.Tile;

                // The delegate takes the lock itself, so its edit of Artists cannot interleave
                // with grid mutation on timer threads.
                this._dispatcher.ToUiLazy(async () =>
                {
                    try
                    {
                        await InitLock.WaitAsync();

                        // Removing and inserting at one index replaces that tile. This needs
                        // Artists to already hold a full grid of 36 items.
                        this.Artists.RemoveAt(index);
                        this.Artists.Insert(index, newTile);
                    }
                    finally
                    {
                        InitLock.Release();
                    }
                });

                this._changes.Remove(change);
            }
            finally
            {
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
                // Timers start before the handlers are attached, so ticks that occur during
                // population do nothing.
                this._masterTimer.Start(2000, 300);
                this._uiTimer.Start(1000, 0);

                // The grid is built only when no tile carries a real artist Id, so initialising
                // again after Pause keeps the current grid.
                if (!this.Artists.AnySafe(x => x.NullOrValue(a => a.Artist.Id) != null))
                {
                    await this._favouritiZer.InitialiseAsync();
                    await this.PopulateArtists();
                }

                this._masterTimer.Fired += this.SwapFavourites;
                this._uiTimer.Fired += this.ProcessChanges;

                this.IsInitialised = true;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported through the false return instead of being
                // rethrown.
                Logger.Error(this, "Error occurred during FavouritesViewModel init.\n\n{0}", ex.ToLongString());
                this.IsInitialised = false;
            }
            finally
            {
                InitLock.Release();
            }

            return this.IsInitialised;
        }

        private async Task PopulateArtists()
        {
            if (!this._favouritiZer.LikedArtists.AnySafe())
            {
                // Enumerable.Repeat yields one blank tile instance 36 times, and the grid array
                // stays unfilled.
                this.Artists.AddRange(Enumerable.Repeat(new ArtistTile { Artist = new Artist() }, MaxXValue * MaxYValue));
            }
            else
            {
                var favourites = this.Favourites;
                // The set of every free cell; it starts with all 36 and shrinks as tiles are
                // placed.
                var coords = new HashSet<Tuple<int, int>>(this.GetCoordinates());
                var firstFave = favourites.First();
                var remainingFaves = favourites.Skip(1);

                // The first favourite always takes the big centre block [2..3, 2..3].
                this.FillGrid(CentreTopLeft, CentreTopLeft, firstFave, true);
                this.UseCoords(coords, CentreTopLeft, CentreTopLeft, true);

                foreach (var fav in remainingFaves)
                {
                    if (!coords.Any())
                    {
                        break;
                    }

                    bool goBig;
                    var candidate = this.ChooseCoordinate(this._rand, coords, out goBig);

                    // A cell chosen for emptiness is filled with a blank. If that was the last
                    // free cell, population ends; otherwise a new random cell is taken for this
                    // favourite without a second emptiness check.
                    if (this.MakeEmpty(candidate, this._rand))
                    {
                        if (this.FillAnEmptySquare(candidate, coords))
                        {
                            break;
                        }

                        candidate = coords.Random();
                    }

                    // A big tile is kept only if the whole 2-by-2 block is still free.
                    goBig = goBig && this.CanGoBig(candidate, coords);

                    this.FillGrid(candidate.Item1, candidate.Item2, fav, goBig);
                    this.UseCoords(coords, candidate.Item1, candidate.Item2, goBig);
                }

                // A 2D array casts in row-major order, so list index r * 6 + c matches the index
                // that ProcessChanges computes. Cells left null because favourites ran out stay
                // null.
                var newArtists = this._artist.Cast<ArtistTile>().ToList();

                // The caller, InitialiseAsync, already holds InitLock while awaiting this action,
                // so the lock is not taken again here.
                await this._dispatcher.ToUiLazyAsync(async () =>
                {
                    this.Artists.ReplaceWith(newArtists);
                    await Task.FromResult(true);
                });
            }
        }

        /// <summary>
        /// The out flag is drawn first; a big tile asks coords.Random with an argument of 2, and a
        /// small one uses the plain overload.
        /// </summary>
        private Tuple<int, int> ChooseCoordinate(IRandom rand, IEnumerable<Tuple<int, int>> coords, out bool makeBig)
        {
            makeBig = this.ShouldGoBig(rand);

            if (makeBig)
            {
                return coords.Random(2);
            }
            else
            {
                return coords.Random();
            }
        }

        /// <summary>
        /// Places a blank single tile and returns true when that used up the last free cell, which
        /// tells the caller to stop.
        /// </summary>
        private bool FillAnEmptySquare(Tuple<int, int> candidate, HashSet<Tuple<int, int>> coords)
        {
            this.FillGrid(candidate.Item1, candidate.Item2, new Artist(), false);
            this.UseCoords(coords, candidate.Item1, candidate.Item2, false);

            if (!coords.Any())
            {
                return true;
            }

            return false;
        }

        private IEnumerable<MusicItem> Favourites
        {
            // A fresh list on each read, so callers work on a snapshot of the liked artists.
            get { return this._favouritiZer.LikedArtists.ToList(); }
        }

        /// <summary>
        /// Decides whether this tile should be left blank. Note that we
        /// only look at the leftmost part of the tile. If this tile is
        /// really part of a larger tile it will get filled in later if
        /// all it's neighbours are filled
        /// </summary>
        /// <param name="candidate">A coordinate with the x value of the cell at Item1 and the y at Item2</param>
        /// <param name="rand">The random number generator.</param>
        /// <returns>Whether the tile should be left blank</returns>
        private bool MakeEmpty(Tuple<int, int> candidate, IRandom rand)
        {
            // A cell in row or column 0 or 5 is empty when a draw exceeds 0.4. If that fails or
            // does not apply, a cell in row or column 1 or 4 is empty when another draw exceeds
            // 0.8. So [0, 4] gets two chances, and centre cells such as [2, 3] use no draws and
            // are never emptied.
            return ((candidate.Item1 == 0 || candidate.Item1 == MaxXValue - 1) || (candidate.Item2 == 0 || candidate.Item2 == MaxYValue - 1)) && rand.NextDouble() > EdgeEmptyThreshold
                || ((candidate.Item1 == 1 || candidate.Item1 == MaxXValue - 2) || (candidate.Item2 == 1 || candidate.Item2 == MaxYValue - 2)) && rand.NextDouble() > InnerEmptyThreshold;
        }

        private bool CanGoBig(Tuple<int, int> candidate, HashSet<Tuple<int, int>> coords)
        {
            // Only even rows and columns (0, 2, 4) can start a block, which also keeps +1 inside
            // the 6-by-6 bounds; for example, [4, 0] checks [4..5, 0..1].
            if (((candidate.Item1 % 2) + (candidate.Item2 % 2)) != 0)
            {
                return false;
            }

            var topLeft = candidate;
            var topRight = Tuple.Create(candidate.Item1 + 1, candidate.Item2);
            var bottomRight = Tuple.Create(candidate.Item1 + 1, candidate.Item2 + 1);
            var bottomLeft = Tuple.Create(candidate.Item1, candidate.Item2 + 1);
            return coords.Contains(topLeft) && coords.Contains(topRight) && coords.Contains(bottomLeft) && coords.Contains(bottomRight);
        }

        private bool ShouldGoBig(IRandom rand)
        {
            return rand.Bool(BigArtistProportion);
        }

        /// <summary>
        /// Tuple compares by value, so freshly created tuples remove matching entries. Removing
        /// cells that are absent does nothing.
        /// </summary>
        private void UseCoords(HashSet<Tuple<int, int>> coords, int x, int y, bool isBig)
        {
            if (isBig)
            {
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
        /// Writes into the grid array and returns one Change per written cell. PopulateArtists
        /// discards the returned changes because it pushes the whole grid at once, while
        /// AddNewRandomArtist queues them.
        /// </summary>
        private IEnumerable<Change> FillGrid(int x, int y, MusicItem artist, bool isBig)
        {
            var changes = new List<Change>();
            if (isBig)
            {
                this._artist[x + 0, y + 0] = new ArtistTile { Artist = artist, Section = TileSection.TopLeft };
                this._artist[x + 1, y + 0] = new ArtistTile { Artist = artist, Section = TileSection.BottomLeft };
                this._artist[x + 0, y + 1] = new ArtistTile { Artist = artist, Section = TileSection.TopRight };
                this._artist[x + 1, y + 1] = new ArtistTile { Artist = artist, Section = TileSection.BottomRight };

                changes.Add(new Change { X = x, Y = y, Tile = this._artist[x, y] });
                changes.Add(new Change { X = x + 1, Y = y, Tile = this._artist[x + 1, y] });
                changes.Add(new Change { X = x, Y = y + 1, Tile = this._artist[x, y + 1] });
                changes.Add(new Change { X = x + 1, Y = y + 1, Tile = this._artist[x + 1, y + 1] });
            }
            else
            {
                this._artist[x, y] = new ArtistTile { Artist = artist, Section = TileSection.Full };
                changes.Add(new Change { X = x, Y = y, Tile = this._artist[x, y] });
            }

            return changes;
        }

        /// <summary>
        /// Yields the 36 cells row by row, with the column varying fastest.
        /// </summary>
        private IEnumerable<Tuple<int, int>> GetCoordinates()
        {
            for (int k = 0; k < MaxXValue; ++k)
            {
                for (int l = 0; l < MaxYValue; ++l)
                {
                    yield return Tuple.Create(k, l);
                }
            }
        }

        /// <summary>
        /// X is the row and Y the column. Default struct equality lets the HashSet in
        /// RemoveRandomArtist drop repeated cells.
        /// </summary>
        private struct Change
        {
            public int X;
            public int Y;
            public ArtistTile Tile;
        }
    }
}
