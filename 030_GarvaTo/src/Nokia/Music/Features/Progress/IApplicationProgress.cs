/*
 * Begins progress tracking and returns a token, optionally with a timeout in seconds. The compiler
 * fills in the calling member's name when the caller omits it.
 */
using System.Runtime.CompilerServices;

namespace Nokia.Music.Features.Progress
{
    public interface IApplicationProgress
    {
        IProgressToken Begin([CallerMemberName] string callerMemberName = null);
        IProgressToken Begin(int timeoutSeconds, [CallerMemberName] string callerMemberName = null);
    }
}
