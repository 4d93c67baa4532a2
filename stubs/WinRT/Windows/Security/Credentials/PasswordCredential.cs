// Stand-in for Windows.Security.Credentials.PasswordCredential (Windows Runtime).
namespace Windows.Security.Credentials
{
    public sealed class PasswordCredential
    {
        public PasswordCredential()
        {
        }

        public PasswordCredential(string resource, string userName, string password)
        {
            this.Resource = resource;
            this.UserName = userName;
            this.Password = password;
        }

        public string Resource { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
