using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarvaTo.Features.Utilities.Random;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Types;

namespace GarvaTo.Features.Home
{
    /// <summary>
    /// The artist pictures of the My Mix tile: up to four of the user's liked artists, one of
    /// which is swapped for another liked artist at random intervals while the tile is shown
    /// (between <see cref="Start"/> and <see cref="Pause"/>).
    /// </summary>
    public class RandomArtistImageCollection : ObservableCollection<Artist>
    {
        /// <summary>
        /// Number of pictures on the tile (a two by two grid).
        /// </summary>
        public const int TileCount = 4;

        /// <summary>
        /// Average and deviation of the time between swaps, in milliseconds.
        /// </summary>
        private const int SwapAverageMs = 3000;
        private const int SwapDeviationMs = 1500;

        private readonly IDispatcher _dispatcher;
        private readonly IRandom _random;
        private readonly IList<Artist> _likedArtists;
        private readonly IRandomTimer _timer;
        private bool _started;

        public RandomArtistImageCollection(IDispatcher dispatcher, IRandomFactory randomFactory, IRandom random, IList<Artist> likedArtists)
        {
            _dispatcher = dispatcher;
            _random = random;
            _likedArtists = likedArtists ?? new List<Artist>();
            _timer = randomFactory.Create();
            _timer.Fired += (sender, e) => SwapOne();

            foreach (Artist artist in _likedArtists.Take(TileCount))
            {
                Add(artist);
            }
        }

        /// <summary>
        /// Starts (or resumes) swapping pictures.
        /// </summary>
        public void Start()
        {
            if (_started)
            {
                _timer.Resume();
                return;
            }

            _started = true;
            _timer.Start(SwapAverageMs, SwapDeviationMs);
        }

        /// <summary>
        /// Stops swapping pictures until the next <see cref="Start"/>.
        /// </summary>
        public void Pause()
        {
            _timer.Stop();
        }

        /// <summary>
        /// Replaces one shown picture with a liked artist not shown yet; nothing changes when every
        /// liked artist is already shown.
        /// </summary>
        internal void SwapOne()
        {
            List<Artist> hidden = _likedArtists.Where(a => !Contains(a)).ToList();
            if (hidden.Count == 0 || Count == 0)
            {
                return;
            }

            int slot = _random.Next(Count);
            Artist replacement = hidden[_random.Next(hidden.Count)];
            if (_dispatcher != null)
            {
                _dispatcher.ToUi(() => Replace(slot, replacement));
            }
            else
            {
                Replace(slot, replacement);
            }
        }

        private void Replace(int slot, Artist replacement)
        {
            if (slot < Count)
            {
                this[slot] = replacement;
            }
        }
    }
}
