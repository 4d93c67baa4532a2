// Stand-in for Windows Phone's Microsoft.Phone.Tasks.MarketplaceContentType.
namespace Microsoft.Phone.Tasks
{
    public enum MarketplaceContentType
    {
        Applications = 1,
        Music = 2,
    }
}
