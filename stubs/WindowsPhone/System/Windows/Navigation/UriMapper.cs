// Stand-in for Silverlight's System.Windows.Navigation.UriMapper (first matching mapping wins).
using System.Collections.ObjectModel;
using System.Windows.Markup;

namespace System.Windows.Navigation
{
    [ContentProperty("UriMappings")]
    public sealed class UriMapper : UriMapperBase
    {
        public Collection<UriMapping> UriMappings { get; } = new Collection<UriMapping>();

        public override Uri MapUri(Uri uri)
        {
            foreach (var mapping in UriMappings)
            {
                var mapped = mapping.MapUri(uri);
                if (mapped != null) return mapped;
            }
            return uri;
        }
    }
}
