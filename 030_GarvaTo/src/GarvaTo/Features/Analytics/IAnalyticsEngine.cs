/*
 * An initialisable sink for UserEvent records that accepts one or many at a time and can be
 * flushed asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics
{
    public interface IAnalyticsEngine : Utilities.IInitialisable
  {
    void Process( UserEvent analyticsRecord);
    void Process( IEnumerable<UserEvent> analyticsRecords);

    Task FlushAsync();
  }
}
