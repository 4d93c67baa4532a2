/*
 * An initialisable processor that sends error logs on demand and reports whether it has finished.
 */
using System.Threading.Tasks;

namespace GarvaTo.Features.Errors
{
    public interface IErrorLogProcessor : Utilities.IInitialisable
    {
    #region Methods

        Task SendNow();
        bool IsFinished { get; }
    #endregion
    }
}
