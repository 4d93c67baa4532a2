/*
 * Writes user events to files in one folder, each holding at most the cache limit of events. The
 * newest file is saved again after every add and is replaced by a new file once it is full.
 * GetEventsAsync reads and deletes every file except the newest by name, which is left alone
 * because adds may still be writing to it. FlushAsync does nothing, since events are already on
 * disk.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics
{
    using System;

    public class BackgroundAnalyticsBatcher : IAnalyticsBatcher, IBackgroundEventsBatcher
    {
        private const string FolderName = "BackgroundAnalytics";
        /// <summary>
        /// Defaults to 1, so by default each file holds a single event.
        /// </summary>
        private readonly int _cacheLimit;
        /// <summary>
        /// Events already in the current file; the whole list is saved again on each add.
        /// </summary>
        private readonly List<UserEvent> _userEvents = new List<UserEvent>();
        private IFileOperations _fileOperations;
        private string _filename;
        private DateTime _lastFilenameTime;
        private ISerialiser _serialiser;

        public BackgroundAnalyticsBatcher(IFileOperations fileOperations, ISerialiser serialiser, int cacheLimit = 1)
        {
            _fileOperations = fileOperations;
            _serialiser = serialiser;
            // Names come from UTC time to the millisecond, so they sort by creation time; a
            // name made in the same millisecond as the previous one is moved on by a millisecond.
            _filename = GetNewBackgroundFilename();
            _cacheLimit = cacheLimit;
        }

        public async Task AddAsync(UserEvent userEvent)
        {
            // The full list was saved on the previous add, so clearing it here loses nothing.
            // Example with limit 2 and adds A, B, C: first file [A], then [A, B]; then C starts a
            // second file [C].
            if (_userEvents.Count >= _cacheLimit)
            {
                _userEvents.Clear();
                _filename = GetNewBackgroundFilename();
            }

            _userEvents.Add(userEvent);
            // The serialiser gets a copy of the list, not the list that later adds change.
            var containedEvents = _userEvents.ToList();
            await _serialiser.SaveAsync(string.Format(@"{0}", Path.Combine(FolderName, _filename)), containedEvents);
        }

        public async Task AddAsync(ICollection<UserEvent> userEvents)
        {
            foreach (var userEvent in userEvents)
            {
                // In this loop the full file is saved before clearing, because the events added
                // inside the loop were never saved one by one. Example with limit 2 and three
                // events: [e1, e2] goes to the current file, and [e3] goes to a new file after the
                // loop.
                if (_userEvents.Count >= _cacheLimit)
                {
                    await _serialiser.SaveAsync(string.Format(@"{0}", Path.Combine(FolderName, _filename)), _userEvents.ToList());
                    _userEvents.Clear();
                    _filename = GetNewBackgroundFilename();
                }

                _userEvents.Add(userEvent);
            }
            var containedEvents = _userEvents.ToList();
            await _serialiser.SaveAsync(string.Format(@"{0}", Path.Combine(FolderName, _filename)), containedEvents);
        }

        public Task FlushAsync()
        {
            // Every add has already been saved, so there is nothing left to write.
            return Task.FromResult(0);
        }

        private string GetNewBackgroundFilename()
        {
            var now = DateTime.UtcNow;
            // Cuts the time down to whole milliseconds, so the comparison works at the same
            // resolution as the name's "fff" part.
            now = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
            if (now <= _lastFilenameTime)
            {
                now = _lastFilenameTime.AddMilliseconds(1);
            }
            _lastFilenameTime = now;
            return string.Format("{0}.dat", now.ToString("yyyyMMddHHmmssfff"));
        }

        public int CacheLimit
        {
            get { return _cacheLimit; }
        }

        public async Task<List<UserEvent>> GetEventsAsync()
        {
            var userEvents = new List<UserEvent>();

            var filesInFolder = (await _fileOperations.FetchFilesInDirectoryAsync(FolderName).ConfigureAwait(false))
                .OrderByDescending(x => x);
            // Skipping the newest file keeps the one the add methods may still be writing to.
            var filesNotInUse = filesInFolder.Skip(1).ToList();

            foreach (var file in filesNotInUse)
            {
                // A file that loads as null adds nothing, but it is still deleted below.
                var eventsFromFile = await _serialiser.LoadAsync<UserEvent[]>(file);
                if (eventsFromFile != null)
                {
                    userEvents.AddRange(eventsFromFile);
                }

                await _serialiser.DeleteAsync(file, false);
            }

            return userEvents;
        }
    }
}
