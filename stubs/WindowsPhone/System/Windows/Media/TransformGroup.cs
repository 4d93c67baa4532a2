// Stand-in for Silverlight's System.Windows.Media.TransformGroup (transforms kept in order; there is no rendering).
using System.Collections.ObjectModel;

namespace System.Windows.Media
{
    [System.Windows.Markup.ContentProperty("Children")]
    public sealed class TransformGroup : Transform
    {
        public Collection<Transform> Children { get; } = new Collection<Transform>();
    }
}
