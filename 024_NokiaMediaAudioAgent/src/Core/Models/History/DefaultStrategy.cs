/*
 * Acts as the fallback history strategy for targets with no dedicated store. Fetch always yields
 * an empty sequence, and Validate always reports failure together with a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace Nokia.Media.AudioAgent.Core.Models.History
{
    public class DefaultStrategy : IHistoryStrategy
    {
        public IEnumerable<UserEvent> Fetch()
        {
            return Enumerable.Empty<UserEvent>();
        }

        public void Delete(UserEvent userEvent)
        {
            throw new NotImplementedException("Not implemented in the DefaultStrategy for now.");
        }

        public Task Store(UserEvent userEvent)
        {
            // Not backport
            throw new ArgumentException(string.Format("Unable to store event of type: {0}",
                userEvent.Target));
        }

        public Tuple<bool, string> Validate(UserEvent userEvent)
        {
            // The result tuple is (isValid, message); here it is always false with an explanation.
            return new Tuple<bool, string>(false, "No validation pattern for this target");
        }
    }
}
