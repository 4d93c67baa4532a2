/*
 * Records exceptions with a fatal flag, or plain messages with a stack trace. Each record is
 * tagged with an ErrorCategory and optional key-value extras. Stored entries are read back as
 * ClientLogItem lists and removed by passing such a list.
 */
using Nokia.Music.Private.Types.ClientLogs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Errors
{
    public interface IErrorLogStore
    {
        Task LogAsync(Exception ex, ErrorCategory category, bool fatal, params KeyValuePair<string, string>[] otherInfo);

        Task LogInfoAsync(string message, ErrorCategory category, string stackTrace, params KeyValuePair<string, string>[] otherInfo);

        Task<IList<ClientLogItem>> ReadStoredErrorsAsync();

        Task RemoveStoredErrorsAsync(IList<ClientLogItem> errors);
    }
}
