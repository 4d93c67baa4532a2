/*
 * A disposable progress handle with a Guid that reports expiry and completion.
 */
using System;

namespace GarvaTo.Features.Progress
{
    public interface IProgressToken : IDisposable
    {
        Guid Id { get; }
        bool HasExpired { get; }
        bool HasCompleted { get; }
    }
}
