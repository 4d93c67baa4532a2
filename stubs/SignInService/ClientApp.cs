// Stand-in for the sign-in service's registered client applications (OAuth consumers).
namespace SignInService
{
    /// <summary>A client application: its consumer key and the secret its OAuth signatures are made with.</summary>
    public sealed class ClientApp
    {
        public string Key { get; set; }

        public string Secret { get; set; }
    }
}
