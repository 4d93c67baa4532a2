/*
 * Stores error logs. An entry is either an exception with a category and a fatal flag, or an
 * information string with an optional stack trace, and both forms take extra key-value pairs.
 * Stored ClientLogItem entries can be read back and removed.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Nokia.Music.Private.Types.ClientLogs;

namespace GarvaTo.Features.Errors
{
    public interface IErrorLogStore
    {
        Task LogAsync( Exception ex, ErrorCategory category, bool fatal, params KeyValuePair<string, string>[] otherInfo );

        Task LogInfoAsync( string information, ErrorCategory category, string stackTrace = null, params KeyValuePair<string, string>[] otherInfo );

        Task<IList<ClientLogItem>> ReadStoredErrorsAsync();

        Task RemoveStoredErrorsAsync( IList<ClientLogItem> errors );
    }
}
