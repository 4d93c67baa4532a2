using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.FileIO;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Music;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.ClientLogs;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.Errors
{
    internal interface IErrorLogProcessor : IInitialisable
    {
        bool IsFinished { get; }
    }
}
