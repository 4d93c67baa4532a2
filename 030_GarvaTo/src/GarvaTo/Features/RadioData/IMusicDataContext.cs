/*
 * Radio data store contract covering dynamic station sessions, offline mixes and their tracks,
 * recent artist mixes and a skip counter. Dynamic stations are created with a session id and
 * looked up by user, seeds and share id. Offline tracks are addressed by integer id, while mixes
 * are addressed by Mix object.
 */
using System;
using System.Collections.Generic;
using GarvaTo.Features.Account;
using GarvaTo.Features.Offline.Types;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.Utilities;
using Nokia.Music.Types;

namespace GarvaTo.Features.RadioData
{
	public interface IMusicDataContext : IInitialisable
	{
        void CreateDynamicStation(string sessionId, IUserId user, SeedCollection seeds, string shareId, string stationName);

        int CreateOfflineMix(Mix mix, DateTime lastDownloadedDate);

        int CreateTrackForOfflineStation(Mix mix, IPlaylistItem track);

        void DeleteOfflineMix(Mix mix);

        /// <summary>
        /// Counts skips recorded by RecordGarvaToSkip since the given time. ResetSkips clears the
        /// count.
        /// </summary>
        int FetchNumberOfSkipsSince(DateTime dateTime);

        OfflineMixData FetchOfflineMixData(Mix mix);

		IList<OfflineMixData> FetchOfflineMixesData();

	    IList<string> FetchOfflineServiceIdsInUse();

        IList<Mix> FetchRecentArtistMixes(int? numberToFetch = null);

        void AddArtistMix(Mix mix);

        void UpdateArtistMixArtwork(Mix mix);

        /// <summary>
        /// Records a per-mix track index against the given offline mix.
        /// </summary>
        void UpdateOfflineMixNextTrackIndex(Mix mix, int index);

        IList<OfflineTrackData> FetchTracksForOfflineMix(Mix mix);

        /// <summary>
        /// Lookup takes the same user, seeds and shareId that CreateDynamicStation takes, without
        /// sessionId and stationName.
        /// </summary>
        PlaySession GetDynamicStation(IUserId user, SeedCollection seeds, string shareId);

        IList<Mix> GetDynamicStations(int maxStations);

		void MarkOfflineMixComplete(Mix mix);

        void MarkOfflineTrackAsReady(int trackId);

        void RecordGarvaToSkip();

        void RemoveCreatedStation(Mix mix);

        /// <summary>
        /// Removal by session id returns the removed session data, while the seeds overload below
        /// returns nothing.
        /// </summary>
        IDynamicSessionData RemoveDynamicStation(string sessionId);

	    void RemoveDynamicStation(SeedCollection seeds);

        void ResetSkips();

		void UpdateOfflineMixForRefresh(Mix mix, DateTime lastDownloadedDateTime);

        void UpdateOfflineMixSessionId(Mix mix, string sessionId);

        void UpdateOfflineMixArtwork(Mix mix, string artworkUri);

        void RemoveOfflineTrack(int trackId);

	    void RemoveArtistMixSessions();
	}
}
