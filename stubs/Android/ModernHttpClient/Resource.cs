// Stand-in for the ModernHttpClient library's resource class (its ids are set by the app's Resource.UpdateIdValues).
namespace ModernHttpClient
{
    public partial class Resource
    {
        public partial class String
        {
            public static int library_name;
        }
    }
}
