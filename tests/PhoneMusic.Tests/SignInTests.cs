using Xunit;

namespace PhoneMusic.Tests
{
    /// <summary>Sign-in: the sign-in SDK's screen with a refused password.</summary>
    public class SignInTests
    {
        [Fact]
        public void AWrongPasswordIsToldAndTheRightOneThenSignsIn()
        {
            using (var phone = new LauncherRun())
            {
                string output = phone.Run("tap ContinueButton\nuntil 60 UserNameTextBox\ntype UserNameTextBox tester\ntype PasswordMaskedBox wrong\ntap SignInButton\n"
                    + "until 60 Sign-in failed\nshow\ntype PasswordMaskedBox Passw0rd!\ntap SignInButton\nuntil 60 page: Nokia.Media.MusicClient.Pages.MainPage\nshow");

                Assert.Contains("[messagebox] Sign-in failed: The username or password is incorrect.", output);
                string refused = LauncherRun.After(output, "show");
                Assert.Contains("page: Nokia.Noa.Sdk.View.ContainerPage", refused);
                Assert.Contains("Button SignInButton: \"Sign in\"", refused);
                Assert.DoesNotContain("Button SignInButton: \"Sign in\" (disabled)", refused);
                Assert.Contains("page: Nokia.Media.MusicClient.Pages.MainPage", LauncherRun.LastShow(output));
            }
        }
    }
}
