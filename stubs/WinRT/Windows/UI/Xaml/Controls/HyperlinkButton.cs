// Stand-in for Windows.UI.Xaml.Controls.HyperlinkButton (Windows Runtime) (NavigateUri: in-app pages through the frame, web links to the
// browser task).
using System;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
    public class HyperlinkButton : ButtonBase
    {
        public static readonly DependencyProperty NavigateUriProperty =
            DependencyProperty.Register("NavigateUri", typeof(Uri), typeof(HyperlinkButton), null);

        public static readonly DependencyProperty TargetNameProperty =
            DependencyProperty.Register("TargetName", typeof(string), typeof(HyperlinkButton), null);

        public Uri NavigateUri
        {
            get => (Uri)GetValue(NavigateUriProperty);
            set => SetValue(NavigateUriProperty, value);
        }

        public string TargetName
        {
            get => (string)GetValue(TargetNameProperty);
            set => SetValue(TargetNameProperty, value);
        }

        protected override void OnClick()
        {
            base.OnClick();
            var uri = NavigateUri;
            if (uri == null) return;
            // Windows opens the link in the browser (here: the launcher stand-in).
            global::Windows.System.Launcher.LaunchUriAsync(uri);
        }
    }
}
