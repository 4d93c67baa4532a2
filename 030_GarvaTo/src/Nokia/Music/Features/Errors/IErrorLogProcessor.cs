/*
 * Initialisable processor that sends error logs on demand and reports whether it has finished.
 */
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities;

namespace Nokia.Music.Features.Errors
{
   public interface IErrorLogProcessor
		: IInitialisable
	{
		Task SendNow();
		bool IsFinished { get; }
	}
}
