/*
 * Reports the number of offline mixes as a data snapshot under the key "offlinemixes". Whether it
 * is collected is decided afresh by random sampling on each query.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.RadioData;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Analytics.Collectors.DataSnapshots
{
    public class OfflineMixCountDataSnapshot : IDataSnapshot
    {
        private readonly IMusicDataContext _dataContext;
        private static readonly Random Rand;
        internal static int CaptureRate { get; set; }

        /// <summary>
        /// Seeds the shared Random with the current millisecond (0–999). CaptureRate starts at 1,
        /// so about one ShouldCollect read in a hundred returns true.
        /// </summary>
        static OfflineMixCountDataSnapshot()
        {
            Rand = new Random(DateTime.Now.Millisecond);
            CaptureRate = 1;
        }

        private readonly object _randomLock = new object();

        public OfflineMixCountDataSnapshot(IMusicDataContext dataContext)
        {
            this._dataContext = dataContext;
        }

        public Task<string> CalculateValueAsync()
        {
            var mixes = this._dataContext.FetchOfflineMixesData();
            return Task.FromResult(mixes.Count.ToString());
        }

        public string Key { get { return "offlinemixes"; } }

        /// <summary>
        /// Every read draws a new number, so two reads in a row can disagree.
        /// </summary>
        public bool ShouldCollect
        {
            get
            {
                var captureIt = int.MaxValue;
                lock (this._randomLock)
                {
                    // Next(1, 101) returns 1 to 100. With CaptureRate 1, only a draw of 1 passes;
                    // a draw of 37, for example, fails.
                    captureIt = Rand.Next(1, 101);
                }
                
                if (captureIt <= CaptureRate)
                {
                    return true;
                }

                return false;
            }
        }
    }
}
