using System;
using System.Threading.Tasks;
using Windows.UI.Xaml.Controls;

namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>
    /// The members of the SDK's Windows (WinRT) build, implemented by <see cref="NoaManager"/>: sign-in
    /// as an awaitable task and the root grid its sign-in screens are shown in. The Windows Phone
    /// build's class (<see cref="NoaInterface"/>) reports results through the events instead and
    /// does not offer these members.
    /// </summary>
    public partial interface INoaInterface
    {
        /// <summary>The grid the sign-in screens are shown in (Windows build).</summary>
        Grid ParentGrid
        {
            get { throw WindowsBuildOnly("ParentGrid"); }
            set { throw WindowsBuildOnly("ParentGrid"); }
        }

        /// <summary>Signs in, with the sign-in UI when allowed; completes with the result (Windows build).</summary>
        Task<NoaError> SignIn(bool allowUiLaunch, bool invalidateToken)
        {
            throw WindowsBuildOnly("SignIn(bool, bool)");
        }

        /// <summary>Signs in with the given credentials, without UI (Windows build, test servers only).</summary>
        Task<NoaError> SignInTestOnly(string emailOrUserName, string password)
        {
            throw WindowsBuildOnly("SignInTestOnly");
        }

        /// <summary>Asks the signed-in user to confirm their identity again (Windows build).</summary>
        Task<NoaError> ConfirmUser()
        {
            throw WindowsBuildOnly("ConfirmUser");
        }

        private static PlatformNotSupportedException WindowsBuildOnly(string member)
        {
            return new PlatformNotSupportedException(
                "INoaInterface." + member + " belongs to the SDK's Windows build (NoaManager); the Windows Phone build (NoaInterface) reports through its events.");
        }
    }
}
