/*
 * A settable busy flag.
 */
namespace Nokia.Music.Features.Progress
{
   public interface IApplicationProgressControl
	{
      bool IsBusy { get; set; }
   }
}
