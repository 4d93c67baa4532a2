using Nokia.Music.Features.Platform;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Nokia.Entertainment.Music.Client.Models.Application
{
    public interface IApplicationProgress
    {
        IApplicationProgressControl ApplicationProgressControl { set; }
        void EndTask(IProgressToken progressToken);
        IProgressToken Begin(string callerMemberName = null);
        IProgressToken Begin(int timeout, string callerMemberName = null);
    }
}
