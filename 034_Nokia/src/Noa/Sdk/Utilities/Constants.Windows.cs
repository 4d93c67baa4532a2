namespace Nokia.Noa.Sdk.Utilities
{
    partial class Constants
    {
        /// <summary>
        /// The account service addresses of the Windows build, in NoaServer order (production,
        /// staging, EFSUN test). Where a setting names this machine's account service
        /// (ClientConfig.ServerAddress: NOA_SERVER_URL), that address is used for each.
        /// </summary>
        internal static string[] ServerUrls
        {
            get
            {
                return new[]
                {
                    ClientConfig.ServerAddress("https://account.example/"),
                    ClientConfig.ServerAddress("https://staging-account.example/"),
                    ClientConfig.ServerAddress("https://test-b.example/")
                };
            }
        }

        /// <summary>The "signed in as ..." text of the first-time-use screens, for the user shown last.</summary>
        internal static string EMAIL = string.Empty;
    }
}
