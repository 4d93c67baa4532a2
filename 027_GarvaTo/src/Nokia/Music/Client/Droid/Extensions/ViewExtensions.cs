/*
 * Layout helpers for Android views: a typed search up the view hierarchy, a screen-height lookup,
 * and margin and padding adjustments that make room for a translucent navigation bar on KitKat and
 * later. Both adjustment methods use IsNavigationBarPresent to decide on the bottom inset, and
 * both clear the translucent flag on older versions.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using View = Android.Views.View;

namespace Nokia.Music.Client.Droid.Extensions
{
    public static class ViewExtensions
    {
        /// <summary>
        /// Walks up the parents recursively and returns the nearest one of type T. It returns null
        /// when the chain ends or reaches a parent that is not a View.
        /// </summary>
        public static T ParentOfType<T>(this View view) where T : View
        {
            var parent = view.Parent as View;

            if (parent == null)
            {
                return null;
            }

            var specificParent = parent as T;

            return specificParent ?? ParentOfType<T>(parent);
        }

        /// <summary>
        /// Sets margin for a view if translucence is enabled
        /// </summary>
        /// <param name="view">extends the view</param>
        /// <param name="window">window to get translucence used for bottom adjustment</param>
        /// <param name="top">Top margin</param>
        /// <param name="bottom">Bottom margin</param>
        public static void AdjustMarginForTranslucence(this View view, Window window, int top = 0, int bottom = 0)
        {
            // The translucent navigation flag exists only from KitKat on; earlier versions have it
            // cleared from the window instead.
            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.Kitkat)
            {
                if (window.Attributes.Flags.HasFlag(WindowManagerFlags.TranslucentNavigation))
                {
                    var hasNavigationBar = IsNavigationBarPresent(window);

                    // Views in a LinearLayout get their margins set directly. Any other layout
                    // params are cast to RelativeLayout's, which throws InvalidCastException for
                    // other parent types.
                    var layoutParams = view.LayoutParameters as LinearLayout.LayoutParams;
                    if (layoutParams != null)
                    {
                        // Left and right margins are overwritten with 0, and the bottom margin is
                        // used only when a navigation bar is detected.
                        layoutParams.SetMargins(0, top, 0, hasNavigationBar ? bottom : 0);
                    }
                    else
                    {
                        ((RelativeLayout.LayoutParams)view.LayoutParameters).SetMargins(0, top, 0, hasNavigationBar ? bottom : 0);
                    }
                }
            }
            else
            {
                window.ClearFlags(WindowManagerFlags.TranslucentNavigation);
            }
        }

        /// <summary>
        /// Sets padding for a view if translucence is enabled
        /// </summary>
        /// <param name="view">extends the view</param>
        /// <param name="window">window to get translucence used for bottom adjustment</param>
        /// <param name="top">Top padding</param>
        /// <param name="bottom">Bottom padding</param>
        public static void AdjustPaddingForTranslucence(this View view, Window window, int top = 0, int bottom = 0)
        {
            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.Kitkat)
            {
                if (window.Attributes.Flags.HasFlag(WindowManagerFlags.TranslucentNavigation))
                {
                    var hasNavigationBar = IsNavigationBarPresent(window);

                    // Padding follows the same rule as the margins: the sides are zeroed, and the
                    // bottom is kept only with a navigation bar.
                    view.SetPadding(0, top, 0, hasNavigationBar ? bottom : 0);
                }
            }
            else
            {
                window.ClearFlags(WindowManagerFlags.TranslucentNavigation);
            }
        }

        private static bool IsNavigationBarPresent(Window window)
        {
            // A navigation bar is assumed when the device has neither a permanent menu key nor a
            // hardware back key.
            var hasMenuKey = ViewConfiguration.Get(window.Context).HasPermanentMenuKey;
            var hasBackKey = KeyCharacterMap.DeviceHasKey(Keycode.Back);
            return !hasMenuKey && !hasBackKey;
        }

        public static int GetScreenHeight(this Context context)
        {
            // Returns the default display's height in pixels, as reported by Display.GetSize.
            var wm = context.GetSystemService("window").JavaCast<IWindowManager>();
            var display = wm.DefaultDisplay;
            var size = new global::Android.Graphics.Point();
            display.GetSize(size);
            return size.Y;
        }
    }
}
