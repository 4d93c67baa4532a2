// Stand-in for Windows Phone's Microsoft.Phone.Shell.IApplicationBar.
using System;
using System.Collections;
using System.Windows.Media;

namespace Microsoft.Phone.Shell
{
    public interface IApplicationBar
    {
        bool IsVisible { get; set; }

        double Opacity { get; set; }

        bool IsMenuEnabled { get; set; }

        Color BackgroundColor { get; set; }

        Color ForegroundColor { get; set; }

        ApplicationBarMode Mode { get; set; }

        double DefaultSize { get; }

        double MiniSize { get; }

        IList Buttons { get; }

        IList MenuItems { get; }

        event EventHandler<ApplicationBarStateChangedEventArgs> StateChanged;
    }
}
