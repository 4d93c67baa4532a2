using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;

namespace GarvaTo.Features.Library
{
    /// <summary>
    /// The songs of the user's collection, loaded from the library database, with the version
    /// (ETag) of the collection the service last confirmed.
    /// </summary>
    public sealed class SongLibrary : InitialisableLockBase, ILibrary
    {
        private readonly ILibraryDataContext _dataContext;
        private readonly IUserId _user;

        public SongLibrary(ILibraryDataContext dataContext, IAccount account, IDispatcher dispatcher)
            : base(dispatcher)
        {
            _dataContext = dataContext;
            _user = account;
            Songs = new OptimisedObservableCollection<ISong>();
            Songs.SetDispatcher(dispatcher);
        }

        public string ETag { get; private set; }

        public OptimisedObservableCollection<ISong> Songs { get; private set; }

        protected override async Task<bool> InitialiseCore()
        {
            await _dataContext.InitialiseAsync();
            Songs.ReplaceWith(_dataContext.FetchAllSongs());
            var info = _dataContext.FetchLibraryInfo();
            ETag = info == null ? null : info.ETag;
            return true;
        }

        /// <summary>
        /// Reloads the songs from the database.
        /// </summary>
        public async Task Reset()
        {
            IsInitialised = false;
            await InitialiseAsync();
        }

        public void Add(ISong song)
        {
            if (song != null && Songs.All(s => s.Id != song.Id))
            {
                Songs.Add(song);
            }
        }

        public void Remove(ISong song)
        {
            var existing = song == null ? null : Songs.FirstOrDefault(s => s.Id == song.Id);
            if (existing != null)
            {
                Songs.Remove(existing);
            }
        }

        /// <summary>
        /// Replaces the listed songs with the given copies; songs not yet listed are added.
        /// </summary>
        public void Update(IEnumerable<ISong> songs)
        {
            foreach (var song in songs ?? Enumerable.Empty<ISong>())
            {
                Remove(song);
                Add(song);
            }
        }

        public void Clear()
        {
            Songs.Clear();
            ETag = null;
        }

        public void UpdateLibraryInfo(string etag)
        {
            ETag = etag;
            _dataContext.SaveLibraryInfo(new LibraryInfo(_user.Id, etag));
        }
    }
}
