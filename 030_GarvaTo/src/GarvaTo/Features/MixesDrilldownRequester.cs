/*
 * Loads the mixes for one id from the music service, with caching driven by CachingModelBase.
 * Foreground and background initialisation both call RequestMixGroup. That method stores the mixes
 * and the last response, then writes the mixes as a JSON array to a cache file named after the id.
 * LoadCachedContent parses that same array back into Mixes.
 */
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Internal;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music;

namespace GarvaTo.Features
{
    public class MixesDrilldownRequester : CachingModelBase
    {
        private string _id;
        private string[] _exclusivity;

        private CancellationToken? _cancellationToken;
        private IMusicClient _musicClient;

        public List<Mix> Mixes { get; private set; }
        public ListResponse<Mix> LastResponse { get; private set; }

        public MixesDrilldownRequester(string id, string[] exclusivity, CancellationToken? cancellationToken, IMusicClient musicClient, ISerialiser serialiser, IDispatcher dispatcher)
            : base(serialiser, dispatcher)
        {
            _id = id;
            _exclusivity = exclusivity;
            _cancellationToken = cancellationToken;
            _musicClient = musicClient;
        }

        protected async override Task<bool> InitialiseFromService()
        {
            return await RequestMixGroup();
        }

        protected async override Task<bool> BackgroundInitialiseFromService()
        {
            return await RequestMixGroup();
        }

        protected override bool LoadCachedContent(CacheObject cacheObject)
        {
            // Reads the array written by RequestMixGroup. Malformed content makes JArray.Parse
            // throw rather than this method return false.
            var mixes = JArray.Parse(cacheObject.Content)
                .ToList()
                .Select(j => Mix.FromJTokenPrivate(j, null));

            Mixes = mixes.ToList();

            return true;
        }

        internal override string CacheFilename
        {
            get { return string.Format("MixesDrilldown_{0}", _id); }
        }

        private async Task<bool> RequestMixGroup()
        {
            var mixes = await _musicClient.GetMixesAsync(_id, _exclusivity, true, _cancellationToken);
            // LastResponse is stored even when the call failed, so callers can inspect the error.
            LastResponse = mixes;

            if (mixes.Succeeded)
            {
                var newMixes = mixes.Result;
                if (newMixes != null)
                {
                    Mixes = newMixes;
                    var root = new JArray(Mixes.Select(mg => mg.ToJToken(false)));
                    // The cache write is handed to the dispatcher and not awaited, so true can
                    // return before the file is written.
                    Dispatch.ToBackground(WriteToCache(root.ToString()));

                    return true;
                }
            }

            // A failed call or a null result leaves Mixes as it was.
            return false;
        }
    }
}
