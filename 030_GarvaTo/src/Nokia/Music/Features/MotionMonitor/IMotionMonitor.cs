/*
 * Initialisable motion source that asynchronously checks whether it is supported and takes the
 * current reading.
 */
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities;

namespace Nokia.Music.Features.MotionMonitor
{
   public interface IMotionMonitor : IInitialisable
   {
      Task<bool> IsSupportedAsync();
      Task<MotionReading> GetCurrentReadingAsync();
   }
}
