// Stand-in for Silverlight's System.Windows.Controls.HyperlinkButton (NavigateUri: in-app pages through the frame, web links to the
// browser task).
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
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
            if (uri.IsAbsoluteUri)
            {
                StandIn.WindowsPhone.PhoneHost.RecordLaunch("WebBrowserTask", "Uri=" + uri);
            }
            else
            {
                for (UIElement e = this; e != null; e = e.VisualParent)
                {
                    if (e is Frame frame)
                    {
                        frame.Navigate(uri);
                        return;
                    }
                }
            }
        }
    }
}
