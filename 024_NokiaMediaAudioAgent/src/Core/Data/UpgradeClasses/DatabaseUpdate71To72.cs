/*
 * Moves stations in offline playback mode into the file-based offline store and the media cache as
 * database version 72, with no schema changes. For each such station, its tracks become one song
 * set dated at the station's refresh time. The station and that set are written through
 * OfflineUpgrader. The same tracks' relative media and artwork URIs are then injected into the
 * cache, with an expiry 30 days after the refresh.
 */
namespace Nokia.Media.AudioAgent.Core.Data.UpgradeClasses
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using Nokia.Media.AudioAgent.Core.Data.Types;
	using Nokia.Media.AudioAgent.Core.DependencyInjection;
	using Nokia.Media.AudioAgent.Core.Models.Caching;
	using Nokia.Media.AudioAgent.Core.Models.Radio;
	using Nokia.Utilities.Serialisation;

	/// <summary>
	/// An upgrade system that also uses the offline data persistence system.
	/// </summary>
	internal class DatabaseUpdate71To72 : DatabaseSchemaUpdate
	{
		/// <inheritdoc />
		public override int VersionAfterUpdate
		{
			get { return 72; }
		}

		/// <inheritdoc />
		protected override void PerformDataUpdates(RadioDataContext radioContext)
		{
			var historyStations = from request in radioContext.RequestData
								  join station in radioContext.RadioStations on request.RadioInstanceId equals station.RadioInstanceId
								  select new { request, station };

			foreach (var station in historyStations.Where(st => st.station.PlaybackMode == RadioPlaybackMode.Offline))
			{
				// ToList makes the tracks one list, which both the product conversion and the
				// cache injection use.
				var tracks = radioContext.Tracks.Where(t => t.RadioInstanceId == station.station.RadioInstanceId).ToList();
				
				var songDataSet = new List<SongData> 
				{
					new SongData
					{
						DateDownloaded = station.station.DateRefreshed,
						Songs = tracks.Select(this.ConvertTrackToProduct).ToList()
					}
				};

				var stationData = new StationData
				{
					Station = station.station.AsMix(true, station.request),
					SongData = songDataSet
				};

				var offlineCore = new OfflineUpgrader(Kernel_Serialiser.Get(0));
				offlineCore.SaveStationData(stationData);
				// Expiry is DateRefreshed plus 30 days, so a station refreshed 10 days ago gives
				// cache items about 20 days of time left.
				this.InjectTracksIntoCache(tracks, station.station.DateRefreshed.AddDays(30d));
			}
		}

		private void InjectTracksIntoCache(IList<RadioTrackData> tracks, DateTime expirationData)
		{
			var timeLeft =  expirationData - DateTime.UtcNow;
			// The high quality source is used when present, else the standard one. Only tracks
			// whose chosen URI is relative are cached, keyed by that URI's string, with High
			// quality when a high quality source exists and Normal otherwise.
			var trackItems = from t in tracks
						     let uri = t.HighQualitySource ?? t.Source
						     where !uri.IsAbsoluteUri
						     select new TrackCacheItem(timeLeft, t.HighQualitySourceString ?? t.Source.ToString(), t.EntityId, t.HighQualitySource != null ? Music.Private.Commands.SoundQuality.High : Music.Private.Commands.SoundQuality.Normal) { CachedUri = t.HighQualitySourceString ?? t.Source.ToString() };
			
			// Artwork is cached only when present and relative, keyed by its string and the
			// track's entity id.
			var artworkItems = from t in tracks
							   where t.Artwork != null && !t.Artwork.IsAbsoluteUri
						       select new PackshotImageCacheItem(timeLeft, t.Artwork.ToString(), t.EntityId) { CachedUri = t.Artwork.ToString() };

			var mediaCache = Kernel_MediaCache.Get(0);
			foreach (var item in trackItems)
			{
				mediaCache.Inject(item, null, item.CachedUri);
			}

			foreach (var item in artworkItems)
			{
				mediaCache.Inject(item, null, item.CachedUri);
			}
		}

		/// <summary>
		/// The album is carried as a TakenFrom product holding only its name, and PlayIndex becomes
		/// the StationTrackIndex.
		/// </summary>
		private Music.Types.Product ConvertTrackToProduct(Data.Types.RadioTrackData arg)
		{
			var product = new Music.Types.Product
			{
				Id = arg.EntityId,
				Name = arg.Name,
				Performers = new[] 
				{ 
					new Music.Types.Artist { Name = arg.ArtistName, Id = arg.ArtistId }
				},
				TakenFrom = new Music.Types.Product{ Name = arg.AlbumName },
				Duration = arg.Duration,
				StationTrackIndex = arg.PlayIndex,
				StandardSource = arg.Source,
				HighQualitySource = arg.HighQualitySource,
				Thumb200Uri = arg.Artwork,
			};
			return product;
		}

		private class OfflineUpgrader : OfflineCore
		{
			public OfflineUpgrader(ISerialiser serialiser) : base(serialiser)
			{
				
			}

			public void SaveStationData(StationData data)
			{
				// We do not need to set save station data again because we are just moving the entries over
				if (data.SongData.Any())
				{
					// The station JSON goes at its station path. The song folder beside it is
					// destroyed and recreated, so only the first song set remains. That set is
					// written to a file named by its DateDownloaded ticks.
					Serialiser.EnsureFolderExists("OfflineStations");
					Serialiser.WriteJToken(this.CreateStationPath(data.Station), data.Station.ToJToken(false));
					string basePath = this.CreateStationPath(data.Station) + SongExtention;
					Serialiser.TryDestroyFolder(basePath);
					Serialiser.EnsureFolderExists(basePath);
					string songPath = basePath + "/" + data.SongData.First().DateDownloaded.Ticks;
					Serialiser.WriteJToken(songPath, data.SongData.First().Serialise());
				}
			}
		}
	}
}
