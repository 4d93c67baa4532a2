using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Analytics
{
    public class BackgroundAnalyticsBatcher : IAnalyticsBatcher, IBackgroundEventsBatcher
    {
        private readonly List<UserEvent> _userEvents = new List<UserEvent>();
        private const string FolderName = "BackgroundAnalytics";
        private readonly int _cacheLimit;
        private IFileOperations _fileOperations;
        private string _filename;
        private DateTime _lastFilenameTime;
        private ISerialiser _serialiser;

        public BackgroundAnalyticsBatcher(IFileOperations fileOperations, ISerialiser serialiser, int cacheLimit = 20)
        {
            _fileOperations = fileOperations;
            _serialiser = serialiser;
            _filename = GetNewBackgroundFilename();
            _cacheLimit = cacheLimit;
        }

        public async Task AddAsync(UserEvent userEvent)
        {
            // A full cache was already saved under the old filename by the previous call, so
            // clearing it and starting a new file loses nothing.
            if (_userEvents.Count >= _cacheLimit)
            {
                _userEvents.Clear();
                _filename = GetNewBackgroundFilename();
            }
            _userEvents.Add(userEvent);

            // If we cache the user events here, what happens if someone forgets to call FlushAsync
            var userevents = _userEvents.ToList();
            // The whole current batch is rewritten on every add, so the file always holds every
            // event since the last rollover.
            await _serialiser.SaveAsync(string.Format("{0}", Path.Combine(FolderName, _filename)), userevents);
        } 

        public async Task AddAsync(ICollection<UserEvent> userEvents)
        {
            // Add these events to our current cache
            foreach (var user in userEvents)
            {
                // If the events log is maxed, store it, clear it, start a new one
                if (_userEvents.Count >= _cacheLimit)
                {
                    // With the default limit of 20, adding 45 events to an empty cache writes two
                    // full files of 20 here and leaves 5 for the save below.
                    await _serialiser.SaveAsync(string.Format("{0}", Path.Combine(FolderName, _filename)), _userEvents.ToList());
                    _userEvents.Clear();
                    _filename = GetNewBackgroundFilename();
                }
                _userEvents.Add(user);
            }

            // If we cache the user events here, what happens if someone forgets to call FlushAsync
            var userevents = _userEvents.ToList();
            await _serialiser.SaveAsync(string.Format("{0}", Path.Combine(FolderName, _filename)), userevents);
        }

        public Task FlushAsync()
        {
            // Events are saved as they are added, so there is nothing to flush. We can just return a 'completed' Task.
            return Task.FromResult(0);
        }

        private string GetNewBackgroundFilename()
        {
            // Millisecond precision keeps names sortable; a name made in the same millisecond as
            // the previous one is moved on by a millisecond.
            var now = DateTime.UtcNow;
            now = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
            if (now <= _lastFilenameTime)
            {
                now = _lastFilenameTime.AddMilliseconds(1);
            }
            _lastFilenameTime = now;
            return string.Format("{0}.dat", now.ToString("yyyyMMddHHmmssfff"));
        }

        public int CacheLimit { get { return _cacheLimit; } }

        public async Task<List<UserEvent>> GetEventsAsync()
        {
            var events = new List<UserEvent>();
            var files = await _fileOperations.FetchFilesInDirectoryAsync(FolderName).ConfigureAwait(false);

            // Files are named by UTC timestamp, so a descending sort puts the newest first;
            // skipping it leaves the file still being written to by AddAsync untouched, and an
            // empty or single-file folder yields no events.
            var orderedFiles = files.OrderByDescending(x => x).Skip(1).ToList();
            foreach (var file in orderedFiles)
            {
                var eventsdata = await _serialiser.LoadAsync<UserEvent[]>(file);

                if (eventsdata != null)
                {
                    events.AddRange(eventsdata);
                }
                
                // Each file is deleted after reading, even when it loaded as null, so events are
                // handed out at most once.
                await _serialiser.DeleteAsync(file, false);
            }

            return events;
        }
    }
}
