using System.Threading.Tasks;
using Nokia.Noa.Sdk.Interface;
using Xunit;

namespace SignIn.Tests
{
    /// <summary>Sign-in through the Windows SDK's entry point (NoaManager, OAuth 2.0 password grant) against the stand-in.</summary>
    public class WindowsSignInTests
    {
        [Fact]
        public async Task PasswordGrantRefusesAWrongPasswordAndSignsInWithTheRightOne()
        {
            using (var session = new SignInSession())
            {
                INoaInterface manager = new NoaManager(SignInSession.ClientKey, SignInSession.ClientSecret, NoaServer.ServerStaging, "signin-tests-service");

                Assert.Equal(NoaError.NotSignedIn, await manager.SignInTestOnly("tester", "wrong password"));
                Assert.Null(manager.Account);

                Assert.Equal(NoaError.Ok, await manager.SignInTestOnly("tester", SignInSession.Password));
                Assert.Equal("acc-1", manager.Account.AccountId);
                Assert.False(string.IsNullOrEmpty(manager.Account.TokenInfo.Token));
            }
        }
    }
}
