/*
 * Leaderboard scopes: global, or limited to favourite users.
 */
namespace Nokia.Music.Private.Types.Gamification
{
    public enum LeaderboardType
    {
        Global,
        FavouriteUsers
    }
}
