// Stand-in for Windows Phone's Microsoft.Phone.Shell.ApplicationBar (buttons and menu items the launcher's `menu` command invokes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Windows.Media;

namespace Microsoft.Phone.Shell
{
    [ContentProperty("Buttons")]
    public class ApplicationBar : IApplicationBar
    {
        public ApplicationBar()
        {
        }

        public bool IsVisible { get; set; } = true;

        public double Opacity { get; set; } = 1.0;

        public bool IsMenuEnabled { get; set; } = true;

        public Color BackgroundColor { get; set; }

        public Color ForegroundColor { get; set; }

        public ApplicationBarMode Mode { get; set; }

        public double DefaultSize => 72;

        public double MiniSize => 30;

        public IList Buttons { get; } = new List<object>();

        public IList MenuItems { get; } = new List<object>();

        public event EventHandler<ApplicationBarStateChangedEventArgs> StateChanged;

        internal void RaiseStateChanged(bool menuVisible) => StateChanged?.Invoke(this, new ApplicationBarStateChangedEventArgs(menuVisible));
    }
}
