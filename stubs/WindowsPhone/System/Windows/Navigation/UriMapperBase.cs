// Stand-in for Silverlight's System.Windows.Navigation.UriMapperBase.
namespace System.Windows.Navigation
{
    public abstract class UriMapperBase : DependencyObject
    {
        public abstract Uri MapUri(Uri uri);
    }
}
