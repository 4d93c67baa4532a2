/*
 * Each overload passes its arguments unchanged to the matching Context.ObtainStyledAttributes
 * overload and returns the resulting TypedArray wrapped in a new DisposableTypedArray. The four
 * overloads mirror the platform's own: attributes only, attributes with an attribute set,
 * attributes with a style resource id, and an attribute set with a default style attribute and
 * default style resource.
 */
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Nokia.Music.Client.Droid
{
    public static class ContextExtensions
    {
        public static DisposableTypedArray ObtainDisposableStyledAttributes(
            this Context ctx,
            int[] attrs)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(attrs));
        }

        public static DisposableTypedArray ObtainDisposableStyledAttributes(
            this Context ctx,
            IAttributeSet set,
            int[] attrs)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(set, attrs));
        }

        public static DisposableTypedArray ObtainDisposableStyledAttributes(
            this Context ctx,
            int resid,
            int[] attrs)
        {
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(resid, attrs));
        }

        public static DisposableTypedArray ObtainDisposableStyledAttributes(
            this Context ctx,
            IAttributeSet set,
            int[] attrs,
            int defStyleAttr,
            int defStyleRes)
        {
            // On Android, a defStyleAttr of 0 skips the theme lookup, and defStyleRes is used only
            // when that lookup finds nothing.
            return new DisposableTypedArray(ctx.ObtainStyledAttributes(set, attrs, defStyleAttr, defStyleRes));
        }
    }
}
