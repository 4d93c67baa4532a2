/*
 * Holds a user identifier as an IUserId, fixed once at construction.
 */
using Nokia.Music.Features.Platform;

namespace Nokia.Media.AudioAgent.Core.Account
{
    public class User : IUserId
    {
        public User(string userId)
        {
            // Stored as given with no check, so null or empty strings pass through.
            Id = userId;
        }

        public string Id
        {
            get;
            private set;
        }
    }
}
