// Stand-in for Xamarin.Android's Android.Views.ShowAsAction.
using System;

namespace Android.Views
{
    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
        WithText = 4,
        CollapseActionView = 8,
    }
}
