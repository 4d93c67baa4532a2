/*
 * Converts a pending collection change to and from a flat SQLite row, storing its time as ticks
 * and its item ids as JSON text so the two methods round-trip.
 */
using System;
using GarvaTo.Features.Library.Types;
using Nokia.Music.Private.Types.Collection;
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace GarvaTo.Features.Database
{
    internal sealed class CollectionChange
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// DateTime ticks; rebuilt with new DateTime(ticks), so the original DateTimeKind is not
        /// kept.
        /// </summary>
        public long Timestamp { get; set; }

        /// <summary>
        /// True only for CollectionAction.Add; any other action is read back as Remove.
        /// </summary>
        public bool Add { get; set; }

        /// <summary>
        /// JSON array of item ids, deserialized as string[].
        /// </summary>
        public string IdArray { get; set; }

        internal static CollectionChange FromExternalType(PendingCollectionChange change)
        {
            return new CollectionChange
            {
                Id = change.DatabaseId,
                Timestamp = change.Timestamp.Ticks,
                Add = change.Action == CollectionAction.Add,
                IdArray = JsonConvert.SerializeObject(change.ItemIds)
            };
        }

        internal PendingCollectionChange ToExternalType()
        {
            return new PendingCollectionChange
            {
                DatabaseId = Id,
                Timestamp = new DateTime(Timestamp),
                Action = Add ? CollectionAction.Add : CollectionAction.Remove,
                ItemIds = JsonConvert.DeserializeObject<string[]>(IdArray),
            };
        }
    }
}
