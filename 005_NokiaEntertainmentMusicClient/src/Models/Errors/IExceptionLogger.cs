using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Music;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.ClientLogs;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Errors
{
    internal interface IExceptionLogger
    {
        Task LogException(Exception ex);
    }
}
