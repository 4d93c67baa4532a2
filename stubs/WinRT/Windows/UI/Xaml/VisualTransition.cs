// Stand-in for Windows.UI.Xaml.VisualTransition. (Windows Runtime)
using System;
using Windows.UI.Xaml.Media.Animation;

namespace Windows.UI.Xaml
{
    public class VisualTransition : DependencyObject
    {
        public string From { get; set; }

        public string To { get; set; }

        public Duration GeneratedDuration { get; set; }

        public Storyboard Storyboard { get; set; }
    }
}
