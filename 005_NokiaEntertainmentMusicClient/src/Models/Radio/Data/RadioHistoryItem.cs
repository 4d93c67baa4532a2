/*
 * A SQLite row for one track played from a playlist, with an auto-increment key and 50-character
 * limits on the name columns. IsFirstItemInHistory is excluded from the table. It raises
 * PropertyChanged only when its value actually changes, which lets observers mark the newest
 * entry.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using SQLite;
using Nokia.Music.Private.Types;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Data
{
    [DebuggerDisplay("{GroupName} - '{ArtistName}' - '{Name}'")]
    internal sealed class RadioHistoryItem : INotifyPropertyChanged
    {
        [PrimaryKey, AutoIncrement, Indexed]
        public int Id { get; set; }

        [MaxLength(50)]
        public string Name { get; set; }

        public string ArtistId { get; set; }

        [MaxLength(50)]
        public string ArtistName { get; set; }

        /// <summary>
        /// Milliseconds, as RadioHistory fills it from the item's TotalMilliseconds.
        /// </summary>
        public int Duration { get; set; }

        public bool ParentalAdvisory { get; set; }

        [MaxLength(50)]
        public string AlbumName { get; set; }

        public string AlbumId { get; set; }

        public string Artwork { get; set; }

        public string StoreId { get; set; }

        /// <summary>
        /// Set when the item is recorded and used on load to order groups newest first.
        /// </summary>
        public DateTime PlayedAt { get; set; }

        public bool IsOffline { get; set; }

        private bool _isFirstItemInHistory;

        [Ignore]
        public bool IsFirstItemInHistory
        {
            get { return _isFirstItemInHistory; }
            set
            {
                // The equality check stops repeated assignments of the same value from raising
                // events.
                if (_isFirstItemInHistory != value)
                {
                    _isFirstItemInHistory = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsFirstItemInHistory"));
                    }
                }
            }
        }

        public string GroupName { get; set; }

        /// <summary>
        /// The playlist's seeds serialised to JSON, or null when the playlist had none.
        /// </summary>
        public string Seeds { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
