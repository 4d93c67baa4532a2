/*
 * Reports the number of saved songs from the library data context as an analytics value under the
 * key "savedtrack". It formats the count with the invariant culture so the digits don't depend on
 * the device locale. Its ShouldCollect is fixed to false.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using GarvaTo.Features.Library;

namespace GarvaTo.Features.Analytics.Collectors.DataSnapshots
{
    public class SavedTrackCountDataSnapshot : IDataSnapshot
    {
        private readonly ILibraryDataContext _libraryDataContext;

        private readonly object _randomLock = new object();
        private static readonly Random Rand = new Random(DateTime.Now.Millisecond);

        internal static int CaptureRate { get; set; }

        static SavedTrackCountDataSnapshot()
        {
            CaptureRate = 100;
        }

        public SavedTrackCountDataSnapshot(ILibraryDataContext libraryDataContext)
        {
            _libraryDataContext = libraryDataContext;
        }

        public Task<string> CalculateValueAsync()
        {
            return Task.FromResult(_libraryDataContext.FetchSongCount().ToString(CultureInfo.InvariantCulture));
        }

        public string Key
        {
            get { return "savedtrack"; }
        }

		/// <summary>
		/// Returns false on every read, without any random sampling, so this snapshot is never
		/// marked for collection.
		/// </summary>
		public bool ShouldCollect
        {
            get
            {
			    return false;
            }
        }
    }
}
