/*
 * Reads and writes the radio data (stations, tracks, skip counts, the active station, usage and
 * history) through one LINQ to SQL context, which the constructor opens from the factory. Every
 * public method does its work inside the context's BeginLock scope, and queries that yield many
 * rows are turned into lists before that scope ends. Lookups go through query delegates built once
 * in the constructor, and subclasses can reuse the protected ones together with Context. Writes
 * either submit directly or go through SubmitChanges, which retries once after resolving change
 * conflicts. Several fetches refresh entities first, because the context otherwise hands back the
 * values it has already cached for rows it tracks.
 */
using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Diagnostics;
using System.Linq;

namespace Nokia.Media.AudioAgent.Core.Data
{
	public class RadioDataRepositoryBase : IRadioDataRepositoryBase
	{
		/// <summary>
		/// Static, so the load options built by the first instance are reused by every later one;
		/// they are handed to Create rather than set on the context afterwards.
		/// </summary>
		private static DataLoadOptions _loadOptions;
		/// <summary>
		/// These delegates are plain lambdas that take the context as an argument, so each call
		/// runs a fresh query against whichever context it is given.
		/// </summary>
		protected readonly global::System.Func<RadioDataContext, string, IQueryable<ArtistData>> QueryArtistData;
		protected readonly global::System.Func<RadioDataContext, string, RadioStationData> QueryRadioStation;
		protected readonly global::System.Func<RadioDataContext, string, RadioRequestData> QueryRequestData;
		protected readonly global::System.Func<RadioDataContext, string, bool> QueryStationIsHighQuality;
		protected readonly global::System.Func<RadioDataContext, string, string, RadioTrackData> QueryTrackByEntityId;
		protected readonly global::System.Func<RadioDataContext, string, IQueryable<RadioTrackData>> QueryTracks;
		private readonly RadioDataContext _context;
		private readonly IRadioDataContextFactory _contextFactory;
		private readonly global::System.Func<RadioDataContext, ActiveRadioStationData> _queryActiveRadioInstanceId;
		private readonly global::System.Func<RadioDataContext, IQueryable<RadioTrackData>> _queryAllTracks;
		private readonly global::System.Func<RadioDataContext, string, RadioSkipData> _queryRadioSkipData;
		private readonly global::System.Func<RadioDataContext, string, int, RadioTrackData> _queryTrack;
		private readonly global::System.Func<RadioDataContext, string, int, int, IQueryable<RadioTrackData>> _queryTracks;
		private readonly global::System.Func<RadioDataContext, RadioHighQualityAudioData> queryHighQualityAudioData;
		/// <summary>
		/// Opens the radio database through the factory (artist request rows load with their artists) and prepares
		/// the queries every repository of it runs.
		/// </summary>
		public RadioDataRepositoryBase(IRadioDataContextFactory radioDataContextFactory)
		{
			if (radioDataContextFactory == null)
			{
				throw new ArgumentNullException("radioDataContextFactory");
			}

			if (_loadOptions == null)
			{
				var loadOptions = new DataLoadOptions();
				// Each artist request row brings its Artists in the same query instead of loading
				// them on first access.
				loadOptions.LoadWith<ArtistRadioRequestData>(r => r.Artists);
				_loadOptions = loadOptions;
			}

			this._contextFactory = radioDataContextFactory;
			this._context = radioDataContextFactory.Create(_loadOptions);
			this.QueryArtistData = (db, radioInstanceId) => db.ArtistData.Where(a => a.RadioInstanceId == radioInstanceId);
			this.QueryRadioStation = (db, radioInstanceId) => db.RadioStations.FirstOrDefault(s => s.RadioInstanceId == radioInstanceId);
			this.QueryRequestData = (db, radioInstanceId) => db.RequestData.FirstOrDefault(r => r.RadioInstanceId == radioInstanceId);
			this.QueryStationIsHighQuality = (db, radioInstanceId) => db.Tracks.Any(t => t.RadioInstanceId == radioInstanceId && t.HighQualitySource != null);
			this.QueryTrackByEntityId = (db, radioInstanceId, entityId) => db.Tracks.FirstOrDefault(t => t.RadioInstanceId == radioInstanceId && t.EntityId == entityId);
			this.QueryTracks = (db, radioInstanceId) => db.Tracks.Where(t => t.RadioInstanceId == radioInstanceId);
			// Only the first row is read, so the table is treated as holding at most one active
			// station.
			this._queryActiveRadioInstanceId = db => db.ActiveRadioStation.FirstOrDefault();
			this._queryAllTracks = db => db.Tracks;
			this._queryRadioSkipData = (db, territory) => db.SkipData.FirstOrDefault(s => s.Territory == territory);
			this._queryTrack = (db, radioInstanceId, playIndex) => db.Tracks.FirstOrDefault(t => t.RadioInstanceId == radioInstanceId && t.PlayIndex == playIndex);
			// Example: playIndex 5 and count 3 give the three lowest play indexes at or above 5,
			// which is 5, 6, 7, or 6, 8, 9 when there are gaps.
			this._queryTracks = (db, radioInstanceId, playIndex, count) => db.Tracks
				.Where(t => t.RadioInstanceId == radioInstanceId && t.PlayIndex >= playIndex)
				.OrderBy(t => t.PlayIndex)
				.Take(count);
			this.queryHighQualityAudioData = db => db.HighQualityAudioData.FirstOrDefault();
		}

		/// <summary>
		/// Set by injection after construction and read only on failure paths, so it must be
		/// assigned before FetchHighQualityAudioData or SubmitChanges meet an error.
		/// </summary>
		[Inject]
		public IMusicClientLogger ClientLogger { internal get; set; }
		protected RadioDataContext Context
		{
			get
			{
				return this._context;
			}
		}
		public void DeleteTrack(string entityId, string radioInstanceId)
		{
			RadioTrackData radioTrackData;
			// Nothing happens when no track matches the station and entity pair.
			using (this.Context.BeginLock())
			{
				radioTrackData = this.QueryTrackByEntityId(this.Context, radioInstanceId, entityId);
				if (radioTrackData != null)
				{
					this.Context.Tracks.DeleteOnSubmit(radioTrackData);
					this.SubmitChanges(this.Context, RefreshMode.KeepChanges, true);
				}
			}
		}
		public string FetchActiveRadioInstanceId()
		{
			string result;
			using (this.Context.BeginLock())
			{
				ActiveRadioStationData activeRadioStationData = this._queryActiveRadioInstanceId(this.Context);
				// Returns string.Empty, not null, when no active station row exists.
				result = ((activeRadioStationData != null) ? activeRadioStationData.RadioInstanceId : string.Empty);
			}
			return result;
		}
		public IRadioHighQualityAudioData FetchHighQualityAudioData()
		{
			IRadioHighQualityAudioData result;
			try
			{
				using (this.Context.BeginLock())
				{
					// Reloads the high quality rows from the database, so stored values replace
					// cached ones before the first row is read.
					this.Context.Refresh(RefreshMode.OverwriteCurrentValues, this._context.HighQualityAudioData);
					result = this.queryHighQualityAudioData(this.Context);
				}
			}
			catch (Exception ex)
			{
				// Any failure, including one from the refresh, is logged and turned into a null
				// result instead of propagating.
				this.ClientLogger.LogAsync(ex, ClientLogCategory.KnownException, false, new KeyValuePair<string, string>[0]);
				result = null;
			}
			return result;
		}
		public IRadioRequestData FetchRadioRequestData(string radioInstanceId)
		{
			IRadioRequestData result;
			using (this.Context.BeginLock())
			{
				result = this.QueryRequestData(this.Context, radioInstanceId);
			}
			return result;
		}
		public IRadioSkipData FetchRadioSkipData(string territory)
		{
			IRadioSkipData result;
			using (this.Context.BeginLock())
			{
				// Refreshes every skip row with database values before looking up the territory,
				// so counts saved elsewhere are seen.
				this.Context.Refresh(RefreshMode.OverwriteCurrentValues, this._context.SkipData);
				result = this._queryRadioSkipData(this.Context, territory);
			}
			return result;
		}
		public IRadioStationData FetchRadioStation(string radioInstanceId)
		{
			IRadioStationData result;
			using (this.Context.BeginLock())
			{
				RadioStationData radioStationData = this.QueryRadioStation(this.Context, radioInstanceId);
				if (radioStationData != null)
				{
					// The context returns its cached object for a row it already tracks, so this
					// refresh pulls the current database values into that object.
					this.Context.Refresh(RefreshMode.OverwriteCurrentValues, radioStationData);
				}
				result = radioStationData;
			}
			return result;
		}
		public bool FetchRadioStationHighQuality(string radioInstanceId)
		{
			bool result;
			using (this.Context.BeginLock())
			{
				result = this.QueryStationIsHighQuality(this.Context, radioInstanceId);
			}
			return result;
		}
		public IRadioTrackData FetchTrack(string radioInstanceId, int playIndex)
		{
			IRadioTrackData result;
			using (this.Context.BeginLock())
			{
				result = this._queryTrack(this.Context, radioInstanceId, playIndex);
			}
			return result;
		}
		public IEnumerable<IRadioTrackData> FetchTracks(string radioInstanceId)
		{
			IEnumerable<IRadioTrackData> result;
			using (this.Context.BeginLock())
			{
				// ToList runs the query while the lock is still held; a deferred query would run
				// later, outside it. Rows come back ordered by PlayIndex.
				result = (from t in this.QueryTracks(this.Context, radioInstanceId)
				orderby t.PlayIndex
				select t).Cast<IRadioTrackData>().ToList<IRadioTrackData>();
			}
			return result;
		}
		public IEnumerable<IRadioTrackData> FetchTracks()
		{
			IEnumerable<IRadioTrackData> result;
			using (this.Context.BeginLock())
			{
				// Covers every station's tracks in database order, because no ordering is applied
				// here.
				result = this._queryAllTracks(this.Context).Cast<IRadioTrackData>().ToList<IRadioTrackData>();
			}
			return result;
		}
		public IEnumerable<IRadioTrackData> FetchTracks(string radioInstanceId, int playIndex, int numberToFetch)
		{
			IEnumerable<IRadioTrackData> result;
			using (this.Context.BeginLock())
			{
				result = (from t in this._queryTracks(this.Context, radioInstanceId, playIndex, numberToFetch)
				select t).Cast<IRadioTrackData>().ToList<IRadioTrackData>();
			}
			return result;
		}
		public int GetConsecutiveErrorCount(bool refresh)
		{
			int result;
			using (this.Context.BeginLock())
			{
				ActiveRadioStationData activeRadioStationData = this._queryActiveRadioInstanceId(this.Context);
				if (activeRadioStationData == null)
				{
					// With no active station the count is 0; the refresh flag lets callers skip
					// the database round trip and read the cached value.
					result = 0;
				}
				else
				{
					if (refresh)
					{
						this.Context.Refresh(RefreshMode.OverwriteCurrentValues, activeRadioStationData);
					}
					result = activeRadioStationData.ConsecutiveErrors;
				}
			}
			return result;
		}
		public int? GetMaxPlayIndex(string radioInstanceId)
		{
			int? result;
			using (this.Context.BeginLock())
			{
				// The int? cast makes Max return null for a station with no tracks instead of
				// throwing; tracks at 0 to 4 give 4.
				result = this.QueryTracks(this.Context, radioInstanceId).Max(t => (int?)t.PlayIndex);
			}
			return result;
		}
		public void IncrementStationSkipCount(string territory)
		{
			using (this.Context.BeginLock())
			{
				// A territory without a row is left untouched and no row is created for it.
				RadioSkipData radioSkipData = this._queryRadioSkipData(this.Context, territory);
				if (radioSkipData != null)
				{
					// Refreshing first makes the increment build on the stored count: a database
					// value of 3 becomes 4 even if the cached copy said 2.
					this.Context.Refresh(RefreshMode.OverwriteCurrentValues, radioSkipData);
					// The period start is set only when it is empty, so later skips keep the first
					// skip's time.
					if (!radioSkipData.SkipPeriodStart.HasValue)
					{
						radioSkipData.SkipPeriodStart = new DateTime?(DateTime.UtcNow);
					}
					radioSkipData.SkipCount++;
					this.SubmitChanges(this.Context, RefreshMode.KeepChanges, true);
				}
			}
		}
		public void Insert(IRadioUsageData radioUsage)
		{
			// Only a RadioUsageData can be queued; any other implementation is ignored without an
			// error.
			RadioUsageData radioUsageData = radioUsage as RadioUsageData;
			if (radioUsageData != null)
			{
				using (this.Context.BeginLock())
				{
					this.Context.Usage.InsertOnSubmit(radioUsageData);
					// This is a plain submit, so a change conflict here reaches the caller instead
					// of being resolved.
					this.Context.SubmitChanges();
				}
			}
		}
		public void Insert(UserHistoryData userHistory)
		{
			using (this.Context.BeginLock())
			{
				this.Context.UserHistory.InsertOnSubmit(userHistory);
				this.Context.SubmitChanges();
			}
		}
		public void SetConsecutiveErrorCount(int count)
		{
			using (this.Context.BeginLock())
			{
				ActiveRadioStationData activeRadioStationData = this._queryActiveRadioInstanceId(this.Context);
				// The write is skipped when there is no active station or the count already
				// matches, which saves a submit.
				if (activeRadioStationData != null && activeRadioStationData.ConsecutiveErrors != count)
				{
					activeRadioStationData.ConsecutiveErrors = count;
					this.SubmitChanges(this.Context, RefreshMode.KeepChanges, true);
				}
			}
		}
		public bool TrackExists(string radioInstanceId, int playIndex)
		{
			bool result;
			using (this.Context.BeginLock())
			{
				result = (this._queryTrack(this.Context, radioInstanceId, playIndex) != null);
			}
			return result;
		}
		/// <summary>
		/// Saves every pending change the context tracks, not only this station's; a station of
		/// another type triggers no save at all.
		/// </summary>
		public void Update(IRadioStationData radioStation)
		{
			RadioStationData radioStationData = radioStation as RadioStationData;
			if (radioStationData != null)
			{
				using (this.Context.BeginLock())
				{
					this.SubmitChanges(this.Context, RefreshMode.KeepChanges, true);
				}
			}
		}
		/// <summary>
		/// Like the station overload, this submits everything the context has pending, which
		/// includes edits made to skip data fetched from this repository.
		/// </summary>
		public void Update(IRadioSkipData skipData)
		{
			using (this.Context.BeginLock())
			{
				this.SubmitChanges(this.Context, RefreshMode.KeepChanges, true);
			}
		}
		/// <summary>
		/// Persists edits to high quality data fetched from this context, together with any other
		/// pending changes.
		/// </summary>
		public void Update(IRadioHighQualityAudioData highQualityAudioData)
		{
			using (this.Context.BeginLock())
			{
				this.SubmitChanges(this.Context, RefreshMode.KeepChanges, true);
			}
		}
		/// <summary>
		/// Reloads the station from the database, so unsaved in-memory changes to it are discarded
		/// rather than written.
		/// </summary>
		public void UpdateRadioStation(IRadioStationData station)
		{
			using (this.Context.BeginLock())
			{
				this.Context.Refresh(RefreshMode.OverwriteCurrentValues, station);
			}
		}
		/// <summary>
		/// Tries the save once; on a change conflict it resolves every conflicting object with the
		/// given mode and saves again. A second failure is logged, not thrown, so callers never see
		/// a conflict from here.
		/// </summary>
		/// <summary>
		/// Saves the context's changes; a change conflict with the other task is settled keeping
		/// this context's edits.
		/// </summary>
		protected void SubmitChanges(RadioDataContext context)
		{
			this.SubmitChanges(context, RefreshMode.KeepChanges, true);
		}

		/// <summary>
		/// Only ChangeConflictException is caught on the first try; any other exception from the
		/// first submit reaches the caller.
		/// </summary>
		protected void SubmitChanges(RadioDataContext context, RefreshMode refreshMode, bool autoResolveDeletes = true)
		{
			try
			{
				context.SubmitChanges();
			}
			catch (ChangeConflictException)
			{
				foreach (ObjectChangeConflict current in context.ChangeConflicts)
				{
					// With KeepChanges, members this context edited keep their values and
					// untouched members take database values; autoResolveDeletes settles conflicts
					// on rows already removed from the database.
					current.Resolve(refreshMode, autoResolveDeletes);
				}
				try
				{
					context.SubmitChanges();
				}
				catch (ChangeConflictException ex)
				{
					Logger.Error(this, "SubmitContext: Second chance resolution failed: {0}", new object[]
					{
						ex.Message
					});
					KeyValuePair<string, string> keyValuePair = new KeyValuePair<string, string>("Exception context", "Second chance resolution failed");
					this.ClientLogger.LogAsync(ex, ClientLogCategory.KnownException, false, new KeyValuePair<string, string>[]
					{
						keyValuePair
					});
				}
				catch (Exception ex)
				{
					Logger.Error(this, "SubmitContext: Second chance resolution failed: {0}", new object[]
					{
						ex.Message
					});
					KeyValuePair<string, string> keyValuePair = new KeyValuePair<string, string>("Exception context", "Second chance resolution failed");
					this.ClientLogger.LogAsync(ex, ClientLogCategory.KnownException, false, new KeyValuePair<string, string>[]
					{
						keyValuePair
					});
					// Overwrites the pending updates with database values, so a later save does
					// not send the failed edits again.
					context.Refresh(RefreshMode.OverwriteCurrentValues, context.GetChangeSet().Updates);
				}
			}
		}
		/// <summary>
		/// Calls to this method are compiled out unless DEBUG or LOGGING_ENABLED is defined.
		/// </summary>
		[Conditional("DEBUG"), Conditional("LOGGING_ENABLED")]
		private void LogChangeConflict(ObjectChangeConflict conflict)
		{
			string fullName = conflict.Object.GetType().FullName;
			foreach (MemberChangeConflict current in conflict.MemberConflicts)
			{
				// Logs one warning per conflicting member and shows null values as [null].
				Logger.Warning(this, "ChangeConflictException: {0}.{1}: current={2}, original={3}, database={4}", new object[]
				{
					fullName,
					current.Member.Name,
					current.CurrentValue ?? "[null]",
					current.OriginalValue ?? "[null]",
					current.DatabaseValue ?? "[null]"
				});
			}
		}
	}
}
