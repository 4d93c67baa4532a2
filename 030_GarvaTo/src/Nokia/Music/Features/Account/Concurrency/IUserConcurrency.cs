/*
 * Asynchronously checks the user's concurrent session and answers with a bool.
 */
using System.Threading.Tasks;

namespace Nokia.Music.Features.Account.Concurrency
{
    public interface IUserConcurrency
    {
        Task<bool> CheckConcurrentSession();
    }
}
