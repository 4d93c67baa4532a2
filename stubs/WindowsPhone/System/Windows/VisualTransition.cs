// Stand-in for Silverlight's System.Windows.VisualTransition.
using System.Windows.Media.Animation;

namespace System.Windows
{
    public class VisualTransition : DependencyObject
    {
        public string From { get; set; }

        public string To { get; set; }

        public Duration GeneratedDuration { get; set; }

        public Storyboard Storyboard { get; set; }
    }
}
