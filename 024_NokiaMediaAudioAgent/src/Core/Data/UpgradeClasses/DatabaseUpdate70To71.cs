/*
 * Copies radio station history and recently played tracks into the mix and product event tables as
 * database version 71. The base PerformUpdates runs the schema step first, so both event tables
 * exist before the data step inserts into them. Both loops run under the context lock and queue
 * inserts, which are then submitted together.
 */
namespace Nokia.Media.AudioAgent.Core.Data.UpgradeClasses
{
	using System;
	using System.Linq;
	using System.Linq.Expressions;
	using Nokia.Media.AudioAgent.Core.Data.Types;
	using Nokia.Music.Types;

	/// <summary>
	/// Migrates the old data from playme and radio history into the new event storage systems.
	/// </summary>
	internal class DatabaseUpdate70To71 : DatabaseSchemaUpdate
	{
		/// <inheritdoc />
		public override int VersionAfterUpdate
		{
			get { return 71; }
		}

		/// <inheritdoc />
		protected override void PerformSchemaUpdates()
		{
			// AddTable records each type, so a later AddColumn call for these types this session
			// is skipped.
			this.AddTable<MixEventData>();
			this.AddTable<ProductEventData>();
			base.PerformSchemaUpdates();
		}

		/// <inheritdoc />
		protected override void PerformDataUpdates(RadioDataContext radioContext)
		{
			using (radioContext.BeginLock())
			{
				var historyStations = from request in radioContext.RequestData
									  join station in radioContext.RadioStations on request.RadioInstanceId equals station.RadioInstanceId
									  select new { request, station };

				// Rows whose station has no LastListenedDate are skipped, and so are PlayMe
				// stations.
				foreach (var s in historyStations.Where(s => s.station.LastListenedDate.HasValue && s.station.RadioType != RadioProviderType.PlayMe))
				{
					var userEvent = new UserEvent
					{
						DateTime = s.station.LastListenedDate.GetValueOrDefault(DateTime.UtcNow),
						Target = ToTarget(s.request.RadioType),
						Mix = s.station.AsMix(false, null)
					};

					radioContext.Mixes.InsertOnSubmit(new MixEventData(userEvent));
				}

				foreach (var track in radioContext.RecentlyPlayedTracks)
				{
					var historyEvent = new UserEvent
					{
						DateTime = track.LastPlayedDate,
						Target = UserEventTarget.Track,

						Product = new Product
						{
							Id = track.EntityId,
							Name = track.Name,
							Performers = new[] { new Artist { Name = track.ArtistName } }
						},

						Mix = new Mix
						{
							Name = track.Origin
						}
					};

					Uri artwork = null;
					// An artwork string that does not parse leaves Thumb200Uri unset, but the
					// track is still inserted.
					if (Uri.TryCreate(track.Artwork, UriKind.RelativeOrAbsolute, out artwork))
					{
						historyEvent.Product.Thumb200Uri = artwork;
					}

					radioContext.Products.InsertOnSubmit(new ProductEventData(historyEvent));
				}

				radioContext.SubmitChanges();
			}

			base.PerformDataUpdates(radioContext);
		}

		/// <summary>
		/// PlayMe maps to the PlayMe target and every other provider type maps to Mix.
		/// </summary>
		private UserEventTarget ToTarget(RadioProviderType radioType)
		{
			switch (radioType)
			{
				case RadioProviderType.PlayMe:
					return UserEventTarget.PlayMe;
				default:
					return UserEventTarget.Mix;
			}
		}
	}
}
