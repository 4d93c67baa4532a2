using System.Threading.Tasks;
using Nokia.Dormevo.Sdk.Interface;

namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>
    /// The account details of the SDK's Windows (WinRT) build, by part: the tokens, the user and
    /// the profile (a task, because the Windows build may still be fetching the profile).
    /// </summary>
    public partial interface IAccount
    {
        TokenInformation TokenInfo { get; }

        UserInformation UserInfo { get; }

        Task<ProfileInformation> ProfileInfo { get; }
    }
}
