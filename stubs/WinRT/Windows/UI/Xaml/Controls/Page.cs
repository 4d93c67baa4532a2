// Stand-in for Windows.UI.Xaml.Controls.Page (Windows Runtime): the frame that shows it, navigation
// callbacks and the app bars.
using System;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls
{
    public class Page : UserControl
    {
        public static readonly DependencyProperty TopAppBarProperty =
            DependencyProperty.Register("TopAppBar", typeof(AppBar), typeof(Page), null);

        public static readonly DependencyProperty BottomAppBarProperty =
            DependencyProperty.Register("BottomAppBar", typeof(AppBar), typeof(Page), null);

        public Frame Frame { get; internal set; }

        public NavigationCacheMode NavigationCacheMode { get; set; }

        public AppBar TopAppBar
        {
            get => (AppBar)GetValue(TopAppBarProperty);
            set => SetValue(TopAppBarProperty, value);
        }

        public AppBar BottomAppBar
        {
            get => (AppBar)GetValue(BottomAppBarProperty);
            set => SetValue(BottomAppBarProperty, value);
        }

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        protected virtual void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
        }

        internal void CallNavigatedTo(NavigationEventArgs e) => OnNavigatedTo(e);

        internal void CallNavigatedFrom(NavigationEventArgs e) => OnNavigatedFrom(e);

        internal void CallNavigatingFrom(NavigatingCancelEventArgs e) => OnNavigatingFrom(e);
    }
}
