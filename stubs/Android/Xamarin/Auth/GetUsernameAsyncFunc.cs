// Stand-in for Xamarin.Auth's GetUsernameAsyncFunc.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public delegate Task<string> GetUsernameAsyncFunc(IDictionary<string, string> accountProperties);
}
