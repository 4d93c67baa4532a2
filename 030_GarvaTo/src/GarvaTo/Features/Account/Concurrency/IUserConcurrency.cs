/*
 * Asynchronously validates user concurrency, yielding true or false.
 */
using System.Threading.Tasks;

namespace GarvaTo.Features.Account.Concurrency
{
    public interface IUserConcurrency
    {
        Task<bool> ValidateUserConcurrency();
    }
}
