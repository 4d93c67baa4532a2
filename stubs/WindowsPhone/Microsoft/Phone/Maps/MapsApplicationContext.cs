// Stand-in for Windows Phone's Microsoft.Phone.Maps.MapsApplicationContext.
namespace Microsoft.Phone.Maps
{
    public sealed class MapsApplicationContext
    {
        public string ApplicationId { get; set; }

        public string AuthenticationToken { get; set; }
    }
}
