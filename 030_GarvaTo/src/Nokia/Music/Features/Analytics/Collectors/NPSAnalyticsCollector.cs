/*
 * Builds a single NPS-submit user event from a score plus optional comment and email, cutting each
 * text to a fixed maximum length, and passes it straight to the analytics engine.
 */
using System.Linq;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Analytics.Collectors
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

        public void Submit(int score, string comments, string email)
        {
            var evt = new UserEvent
            {
                Action = UserEventAction.NpsSubmit,
                Score = score
            };

            if (!string.IsNullOrEmpty(comments))
            {
                // Take keeps at most the first 256 characters, so a 300-character comment is cut
                // to 256 and shorter ones pass whole; a null or empty comment leaves the field
                // unset.
                evt.UserComment = new string(comments.ToCharArray().Select(c => c).Take(MaxCommentLength).ToArray());
            }

            if (!string.IsNullOrEmpty(email))
            {
                evt.Email = new string(email.ToCharArray().Select(e => e).Take(MaxEmailLength).ToArray());
            }

            _analyticsEngine.Process(evt);
        }
    }
}
