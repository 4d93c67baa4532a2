/*
 * Begins tracked progress and returns a disposable token; if the caller name is omitted, the
 * compiler fills it in.
 */
using System;
using System.Runtime.CompilerServices;

namespace GarvaTo.Features.Progress
{
    public interface IApplicationProgress
    {
        IProgressToken Begin([CallerMemberName]string callerMemberName = null);
        IProgressToken Begin(int timeoutSeconds, [CallerMemberName]string callerMemberName = null);
    }
}
