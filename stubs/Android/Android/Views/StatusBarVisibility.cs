// Stand-in for Xamarin.Android's Android.Views.StatusBarVisibility.
using System;

namespace Android.Views
{
    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1,
    }
}
