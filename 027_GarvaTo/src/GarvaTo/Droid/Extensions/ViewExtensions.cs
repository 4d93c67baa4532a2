using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace GarvaTo.Droid.Extensions
{
    /// <summary>
    /// Extensions to the android Views class
    /// </summary>
    public static class ViewExtensions
    {
        /// <summary>
        /// Returns the parent of this view, or default(T), if there is no parent or it is not of T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="view">the view</param>
        /// <returns>a parent view or null</returns>
        public static T ParentOfType<T>(this View view) where T : View
        {
            // Walks up the view tree recursively and returns the nearest ancestor of type T. The
            // view itself is never checked.
            View parent = view.Parent as View;

            if (parent == null)
            {
                return default(T);
            }

            T parentOfType = parent as T;

            if (parentOfType == null)
            {
                parentOfType = parent.ParentOfType<T>();
            }

            return parentOfType;
        }

        /// <summary>
        /// Adjusts the margins around this view if the window is translucent (KitKat+ devices with navbar).
        /// </summary>
        /// <param name="view">this view</param>
        /// <param name="window">the containing window</param>
        /// <param name="top">amount of top margin to add, 0 by default</param>
        /// <param name="bottom">amount of bottom margin to add, 0 by default</param>
        public static void AdjustMarginForTranslucence(this View view, Window window, int top = 0, int bottom = 0)
        {
            // only apply to KitKat+ devices
            if (BuildVersionCodes.Kitkat <= Build.VERSION.SdkInt)
            {
                // is the layout translucent?
                if (window.Attributes.Flags.HasFlag(WindowManagerFlags.TranslucentNavigation))
                {
                    // is a navigation bar present?
                    bool usingPhysicalNav = IsNavigationBarPresent(window);

                    // Only views whose LayoutParameters are MarginLayoutParams are adjusted.
                    // Margins are added to the current values, so each call adds more.
                    ViewGroup.MarginLayoutParams layoutParams = view.LayoutParameters as ViewGroup.MarginLayoutParams;
                    if (layoutParams != null)
                    {
                        // The top margin is always added; the bottom margin is added only when a
                        // navigation bar is present.
                        layoutParams.SetMargins(
                            layoutParams.LeftMargin,
                            layoutParams.TopMargin + top,
                            layoutParams.RightMargin,
                            layoutParams.BottomMargin + (usingPhysicalNav ? bottom : 0));
                    }
                }
            }
            else
            {
                // Prior to KitKat we should not try to apply translucency, even if an attribute is defined in the theme
                window.ClearFlags(WindowManagerFlags.TranslucentNavigation);
            }
        }

        /// <summary>
        /// Adjusts the padding around this view if the window is translucent (KitKat+ devices with navbar).
        /// </summary>
        /// <param name="view">this view</param>
        /// <param name="window">the containing window</param>
        /// <param name="top">amount of top padding to add, 0 by default</param>
        /// <param name="bottom">amount of bottom padding to add, 0 by default</param>
        public static void AdjustPaddingForTranslucence(this View view, Window window, int top = 0, int bottom = 0)
        {
            // only apply to KitKat+ devices
            if (BuildVersionCodes.Kitkat <= Build.VERSION.SdkInt)
            {
                // is the layout translucent?
                if (window.Attributes.Flags.HasFlag(WindowManagerFlags.TranslucentNavigation))
                {
                    // is a navigation bar present?
                    bool usingPhysicalNav = IsNavigationBarPresent(window);

                    // Padding is added to the current values, so calling this twice doubles the
                    // extra space.
                    view.SetPadding(
                        view.PaddingLeft,
                        view.PaddingTop + top,
                        view.PaddingRight,
                        view.PaddingBottom + (usingPhysicalNav ? bottom : 0));
                }
            }
            else
            {
                // Prior to KitKat we should not try to apply translucency, even if an attribute is defined in the theme
                window.ClearFlags(WindowManagerFlags.TranslucentNavigation);
            }
        }

        /// <summary>
        /// Returns a value indicating whether or not a physical navigation bar is present.
        /// false indicates that we are using some kind of gesture (such as SwipeUp) in replacement rather than the old physical buttons.
        /// </summary>
        /// <param name="window">the window</param>
        /// <returns>true if a physical navigation bar is present (and therefore translucent)</returns>
        private static bool IsNavigationBarPresent(Window window)
        {
            // Defaults to true, and the API branches below overwrite it.
            bool navBarPresent = true;

            // On newer android this state can be determined from the display sizes
            if (BuildVersionCodes.JellyBeanMr1 <= Build.VERSION.SdkInt)
            {
                // The real size includes the system bars, while the resource metrics leave out the
                // decorations, so any difference is read as a nav bar.
                IWindowManager windowManager = Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
                Display display = windowManager.DefaultDisplay;

                // Get the real screen size and number of pixels
                DisplayMetrics realMetrics = new DisplayMetrics();
                display.GetRealMetrics(realMetrics);
                int realWidth = realMetrics.WidthPixels;
                int realHeight = realMetrics.HeightPixels;

                // Get the normal screen size and number of pixels (with nav bar excluded)
                int displayWidth = window.Context.GetScreenWidth();
                int displayHeight = window.Context.GetScreenHeight();

                // If the size is different, there must be a nav bar present
                navBarPresent = (realWidth - displayWidth > 0) || (realHeight - displayHeight > 0);
            }
            else
            {
                // On older versions assume a nav bar when there are neither menu nor back hardware keys
                bool hasMenuKey = ViewConfiguration.Get(window.Context).HasPermanentMenuKey;
                bool hasBackKey = KeyCharacterMap.DeviceHasKey(KeyEvent.KeyCodeFromString("KEYCODE_BACK"));
                // A device with neither a menu key nor a back key is taken to have an on-screen
                // bar.
                navBarPresent = !hasMenuKey && !hasBackKey;
            }

            return navBarPresent;
        }

        /// <summary>
        /// Returns the screen height excluding navigation bars
        /// </summary>
        /// <param name="context">may be an activity</param>
        /// <returns>height of this screen</returns>
        public static int GetScreenHeight(this Context context)
        {
            return GetSize(context).Y;
        }

        /// <summary>
        /// Gets the screen width excluding navigation bars
        /// </summary>
        /// <param name="context">may be an activity</param>
        /// <returns>width of this screen</returns>
        public static int GetScreenWidth(this Context context)
        {
            return GetSize(context).X;
        }

        private static Point GetSize(Context context)
        {
            // These are the resource display metrics, which leave out the navigation bar; X is the
            // width and Y is the height.
            return new Point(context.Resources.DisplayMetrics.WidthPixels, context.Resources.DisplayMetrics.HeightPixels);
        }
    }
}
