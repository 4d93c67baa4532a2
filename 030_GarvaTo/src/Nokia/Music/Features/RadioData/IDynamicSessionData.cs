/*
 * Gives the session's seeds and a share id.
 */
using Nokia.Music.Types;

namespace Nokia.Music.Features.RadioData
{
   public interface IDynamicSessionData
   {
      SeedCollection Seeds { get; }
      string ShareId { get; }
   }
}
