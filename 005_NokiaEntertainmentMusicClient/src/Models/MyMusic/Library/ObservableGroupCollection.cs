using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    /// <summary>
    /// The group headers of a library list (letters, artists or genres), read from their table
    /// as the list scrolls.
    /// </summary>
    internal sealed class ObservableGroupCollection<TGroup> : ObservableMediaCollectionBase<TGroup> where TGroup : MyMusicGroupBase, new()
    {
        protected override Task<TGroup> GetItemFromDatabaseAsync(int index)
        {
            return MyMusicDataContext.ReadGroupAtAsync<TGroup>(index);
        }

        protected override Task<int> GetCountFromDatabaseAsync()
        {
            return MyMusicDataContext.ReadGroupCountAsync<TGroup>();
        }
    }
}
