/*
 * Plain data holder pairing a start date with a user id.
 */
using System;

namespace Nokia.Media.MusicClient.Models.Subscription
{
    public class FailedSubscription
    {
        public DateTime StartDate { get; set; }

        public string UserId { get; set; }
    }
}
