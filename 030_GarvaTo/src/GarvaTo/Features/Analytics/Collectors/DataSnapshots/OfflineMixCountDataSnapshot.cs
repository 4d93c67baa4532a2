/*
 * Reports the number of offline mixes as an analytics value under the key "offlinemixes". Whether
 * a given check should collect it is decided by random sampling. The sampling rate is a static
 * percentage shared by all instances and starts at 1.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.RadioData;

namespace GarvaTo.Features.Analytics.Collectors.DataSnapshots
{
    public class OfflineMixCountDataSnapshot : IDataSnapshot
    {
        private readonly IMusicDataContext _dataContext;

        private readonly object _randomLock = new object();
        private static readonly Random Rand = new Random(DateTime.Now.Millisecond);

        /// <summary>
        /// Raising this to 100 makes every check collect; 0 makes none collect.
        /// </summary>
        internal static int CaptureRate { get; set; }

        static OfflineMixCountDataSnapshot()
        {
            CaptureRate = 1;
        }

        public OfflineMixCountDataSnapshot(IMusicDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public Task<string> CalculateValueAsync()
        {
            return Task.FromResult(_dataContext.FetchOfflineMixesData().Count.ToString());
        }

        public string Key
        {
            get { return "offlinemixes"; }
        }

		public bool ShouldCollect
        {
            get
            {
			    int rand = int.MaxValue;
                lock(_randomLock)
                {
                    // Next(1, 101) yields 1 to 100 inclusive, so CaptureRate acts as a percentage:
                    // at 1 only a draw of 1 passes, about one check in a hundred.
                    rand = Rand.Next(1, 101);
                }
                if (rand <= CaptureRate)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
