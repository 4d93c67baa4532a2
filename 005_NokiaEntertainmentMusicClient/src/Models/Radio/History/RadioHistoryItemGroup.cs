using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;

namespace Nokia.Entertainment.Music.Client.Models.Radio.History
{
    /// <summary>
    /// Class representing all songs detected within the same run of radio scanning.
    /// </summary>
    internal sealed class RadioHistoryItemGroup : ObservableCollection<RadioHistoryItem>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="RadioHistoryItemGroup"/> class.
        /// </summary>
        /// <param name="radioHistoryItem">The <see cref="RadioHistoryItem"/> upon which to base this instance</param>
        public RadioHistoryItemGroup(RadioHistoryItem radioHistoryItem)
        {
            GroupName = radioHistoryItem.GroupName;
            IsOffline = radioHistoryItem.IsOffline;
        }

        /// <summary>
        /// Gets the name of the group, based upon the time it was first created.
        /// </summary>
        /// <value>
        /// The group name in the format of [IsOffline]-[Time]
        /// </value>
        public string GroupName { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this items were played offline (not connected to Nokia Music backend).
        /// </summary>
        /// <value>
        ///   <c>true</c> if this items were played offline (not connected to Nokia Music backend); otherwise, <c>false</c>.
        /// </value>
        public bool IsOffline { get; private set; }

        /// <summary>
        /// Determines whether the specified <see cref="RadioHistoryItem"/> matches the current group's criteria.
        /// </summary>
        /// <param name="historyItem">The item to check.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="RadioHistoryItem"/> matches; otherwise, <c>false</c>.
        /// </returns>
        public bool Matches(RadioHistoryItem historyItem)
        {
            // An item belongs to this group only when both the offline flag and the group name
            // equal the ones taken from the item the group was built from.
            return IsOffline == historyItem.IsOffline && GroupName == historyItem.GroupName;
        }

        /// <summary>
        /// Orders the group newest first by PlayedAt. ReplaceWith swaps the contents in place, so
        /// bindings to this collection keep the same instance.
        /// </summary>
        public void Sort()
        {
            var sorted = this.OrderByDescending(x => x.PlayedAt).ToList();

            this.ReplaceWith(sorted);
        }
    }
}
