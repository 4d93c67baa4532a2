/*
 * Disposable progress handle with an id and with expired and completed flags.
 */
using System;

namespace Nokia.Music.Features.Progress
{
   public interface IProgressToken : IDisposable
	{
      Guid Id { get; }
      bool HasExpired { get; }
      bool HasCompleted { get; }
   }
}
