/*
 * Records a Net Promoter Score answer with an optional comment and email, each cut to a maximum
 * length. The event goes straight to the analytics engine on the calling thread.
 */
using System.Linq;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics.Collectors
{
    public class NPSAnalyticsCollector : INPSAnalyticsCollector
    {
        private const int MaxEmailLength = 75;
        private const int MaxCommentLength = 256;
        private IAnalyticsEngine _analyticsEngine;

        public NPSAnalyticsCollector(IAnalyticsEngine analyticsEngine)
        {
            _analyticsEngine = analyticsEngine;
        }

        /// <summary>
        /// The score is passed as given, with no range check. A null or empty comment or email
        /// leaves that field unset on the event.
        /// </summary>
        public void Submit(int score, string comments, string email)
        {
            UserEvent userEvent = new UserEvent();
            userEvent.Action = UserEventAction.NPSSatisfaction;
            userEvent.Score = score;
            if (!string.IsNullOrEmpty(comments))
            {
                // Keeps at most the first 256 characters, so a 300-character comment is sent as
                // its first 256.
                userEvent.UserComment =
                    new string(
                        comments.ToCharArray().Select(c => c).Take(MaxCommentLength).ToArray());
            }
            if (!string.IsNullOrEmpty(email))
            {
                // Keeps at most the first 75 characters of the email, in the same way as the
                // comment.
                userEvent.Email = new string(email.ToCharArray().Select(e => e).Take(MaxEmailLength).ToArray());
            }

            _analyticsEngine.Process(userEvent);
        }
    }
}
