/*
 * Stores and looks up dynamic radio play sessions through IRadioDataRepository, keyed either by
 * session ID or by user ID plus the seed collection serialised to a JSON string. Each session
 * method does its work on the thread pool via Task.Run. Argument checks throw inside that task, so
 * callers see a faulted task rather than an exception at the call. Repository errors are logged
 * and become a completed task with null or an empty DynamicSessionData, except in the user-only
 * RemoveAllDynamicStations overload. The listened-station, play-index and play-recording members
 * do nothing or return empty results.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Features.Data;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Types;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Serialisation;
using Nokia.Media.AudioAgent.Core.Data.Types;

namespace Nokia.Media.AudioAgent.Core.Data.Common
{
    public class CommonDataContext : ICommonDataContext, ICommonMusicDataContext, IInitialisable
    {
        private readonly IRadioDataRepository _radioDataRepository;
        private readonly ISerialiser _serialiser;

        public CommonDataContext(ISerialiser serialiser, IRadioDataRepository radioDataRepository)
        {
            _serialiser = serialiser;
            _radioDataRepository = radioDataRepository;
        }

        /// <summary>
        /// Always reports true, independent of what InitialiseAsync returns.
        /// </summary>
        public bool IsInitialised
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Creates a new empty dynamic station session on the server for the seeds specifed
        /// </summary>
        /// <param name="sessionId">Session ID</param>
        /// <param name="user">User ID</param>
        /// <param name="seeds">Seeds</param>
        /// <param name="shareId">Optional share ID</param>
        /// <returns>Awaitable task</returns>
        public Task CreateDynamicStationAsync(string sessionId, IUserId user, SeedCollection seeds, string shareId)
        {
            return Task.Run(() =>
            {
                if (String.IsNullOrEmpty(sessionId))
                {
                    throw new ArgumentException("sessionId cannot be null or empty.");
                }
                // A non-empty user.Id is required because it is stored with the session and used
                // later to look it up.
                if (null == user || String.IsNullOrEmpty(user.Id))
                {
                    throw new ArgumentException("user is null or does not contain an user ID");
                }

                try
                {
                    // The repository receives seeds as JSON text. GetDynamicStationAsync and both
                    // RemoveAllDynamicStations paths serialise them the same way, so the stored
                    // and queried values line up. Null seeds stay null.
                    var serialisedSeeds = seeds == null ? null : seeds.ToJsonString(); // none for Play Me
                    _radioDataRepository.Insert(new PlaySessionData { SessionId = sessionId, UserId = user.Id, Seeds = serialisedSeeds, ShareId = shareId });
                }
                catch (Exception ex)
                {
                    // Insert failures are logged and swallowed, so the returned task still
                    // completes successfully.
                    Logger.Error(this, "CreateDynamicStationAsync:{0}", ex);
                }
            });
        }

        public async Task<IList<Mix>> FetchListenedStations(int maxStationsToLoad)
        {
            // Always completes with an empty list.
            return await Task.FromResult(new List<Mix>());
        }

        /// <summary>
        /// Retrieves the session ID for the currently playing dynamic session corresponding to the
        /// specified user and seed, if any.
        /// </summary>
        /// <param name="user">User ID</param>
        /// <param name="seeds">Seed data</param>
        /// <param name="shareId">Optional share ID</param>
        /// <returns>Session ID</returns>
        public Task<string> GetDynamicStationAsync(IUserId user, SeedCollection seeds = null, string shareId = null)
        {
            return Task.Run(() =>
            {
                if (null == user || String.IsNullOrEmpty(user.Id))
                {
                    throw new ArgumentException("user is null or does not contain an user ID");
                }

                try
                {
                    var serialisedSeeds = seeds == null ? null : seeds.ToJsonString(); // none for Play Me
                    var dynamicSession = _radioDataRepository.FetchPlaySession(user.Id, serialisedSeeds);
                    // Returns null when no session matches. The catch also returns null, so a
                    // failed lookup looks the same to the caller as no session.
                    return null == dynamicSession ? null : dynamicSession.SessionId;
                }
                catch (Exception ex)
                {
                    Logger.Error(this, "GetDynamicStationAsync:{0}", ex);
                    return null;
                }
            });
        }

        /// <summary>
        /// Does nothing; nextPlayIndex keeps the value the caller passed in.
        /// </summary>
        public void GetNextPlayIndexForMixIfAvailable(Mix mix, ref int nextPlayIndex)
        {
        }

        public Task<bool> InitialiseAsync()
        {
            // Completes at once with false and does no work.
            return Task.FromResult(false);
        }

        public void RecordLastPlayedTrackIndexForMix(Mix mix, int trackIndex)
        {
        }

        public void RecordStationPlay(Mix station)
        {
        }

        /// <summary>
        /// Removes any record for the station with the specified session ID
        /// </summary>
        /// <param name="sessionId">Session ID</param>
        /// <returns>Awaitable task of IDynamicSessionData</returns>
        public Task<IDynamicSessionData> RemoveDynamicStationAsync(string sessionId)
        {
            return Task.Run<IDynamicSessionData>(() =>
            {
                if (String.IsNullOrEmpty(sessionId))
                {
                    // Thrown for an empty string as well as for null, and it is raised inside the
                    // task.
                    throw new ArgumentNullException("sessionId");
                }

                try
                {
                    var dynamicSession = _radioDataRepository.FetchPlaySession(sessionId);
                    if (null != dynamicSession)
                    {
                        // The record is deleted before its data is returned, so a second call for
                        // the same ID gets an empty result.
                        _radioDataRepository.DeletePlaySession(dynamicSession);
                        // Seeds are parsed back from the stored JSON text with FromJsonString.
                        return new DynamicSessionData { Seeds = dynamicSession.Seeds.FromJsonString(), ShareId = dynamicSession.ShareId };
                    }
                    // An empty DynamicSessionData has null Seeds and a null ShareId. Callers get
                    // it both when nothing matched and after a repository error.
                    return new DynamicSessionData();
                }
                catch (Exception ex)
                {
                    Logger.Error(this, "RemoveDynamicStationAsync:{0}", ex);
                    return new DynamicSessionData();
                }
            });
        }

        /// <summary>
        /// Same lookup and result shape as RemoveDynamicStationAsync, but the record is left in
        /// place.
        /// </summary>
        public Task<IDynamicSessionData> RetrieveDynamicSessionSeeds(string sessionId)
        {
            return Task.Run<IDynamicSessionData>(() =>
            {
                if (String.IsNullOrEmpty(sessionId))
                {
                    throw new ArgumentNullException("sessionId");
                }

                try
                {
                    var dynamicSession = _radioDataRepository.FetchPlaySession(sessionId);
                    if (null != dynamicSession)
                    {
                        return new DynamicSessionData { Seeds = dynamicSession.Seeds.FromJsonString(), ShareId = dynamicSession.ShareId };
                    }
                    return new DynamicSessionData();
                }
                catch (Exception ex)
                {
                    Logger.Error(this, "RetrieveDynamicSessionSeeds:{0}", ex);
                    return new DynamicSessionData();
                }
            });
        }

        /// <summary>
        /// Setters are internal, so only this assembly fills instances; other code reads them
        /// through IDynamicSessionData.
        /// </summary>
        public class DynamicSessionData : IDynamicSessionData
        {
            #region IDynamicSessionData

            public SeedCollection Seeds { get; internal set; }

            public string ShareId { get; internal set; }

            #endregion
        }

        /// <summary>
        /// Removes any record for any dynamic station with the specified seeds
        /// </summary>
        /// <param name="userId">User ID</param>
        /// <param name="seeds">Seeds</param>
        /// <param name="shareId">Share ID</param>
        /// <returns>Awaitable Task</returns>
        public async Task RemoveAllDynamicStations(IUserId userId, SeedCollection seeds, string shareId)
        {
            await Task.Run(() =>
            {
                if (null == userId || String.IsNullOrEmpty(userId.Id))
                {
                    throw new ArgumentException("user is null or does not contain an user ID");
                }

                try
                {
                    var serialisedSeeds = seeds == null ? null : seeds.ToJsonString(); // none for Play Me
                    // Deletes, in one repository call, the user's sessions that match the
                    // serialised seeds.
                    _radioDataRepository.DeletePlaySessions(userId.Id, serialisedSeeds);
                }
                catch (Exception ex)
                {
                    Logger.Error(this, "GetDynamicStationAsync:{0}", ex);
                }
            });
        }

        public async Task RemoveAllDynamicStations(IUserId userId)
        {
            await Task.Run(() =>
            {
                if (null == userId || String.IsNullOrEmpty(userId.Id))
                {
                    throw new ArgumentException("user is null or does not contain an user ID");
                }

                // Unlike the seeded overload, repository exceptions are not caught here, so they
                // fault the returned task.
                _radioDataRepository.DeletePlaySessions(userId.Id);
            });
        }
    }
}
