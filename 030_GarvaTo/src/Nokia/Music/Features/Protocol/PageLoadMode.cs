/*
 * How a page was reached: forward navigation, going back, or a refresh.
 */
namespace Nokia.Music.Features.Protocol
{
   public enum PageLoadMode
   {
      Forward,
      Back,
      Refresh
   }
}
