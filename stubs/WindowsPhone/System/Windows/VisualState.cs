// Stand-in for Silverlight's System.Windows.VisualState.
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace System.Windows
{
    [ContentProperty("Storyboard")]
    public sealed class VisualState : DependencyObject
    {
        public string Name { get; set; }

        public Storyboard Storyboard { get; set; }
    }
}
