/*
 * A Button that sets a typeface named in its layout XML, looked up through TypefaceCache; only the
 * constructors that receive attributes apply it, so a button built from code keeps the default
 * font.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace GarvaTo.Droid.UIControls
{
    public class EnhancedButton : Button
    {
        public EnhancedButton(Context context)
            : base(context)
        {
        }

        public EnhancedButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            SetCustomFont(context, attrs);
        }

        public EnhancedButton(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            SetCustomFont(context, attrs);
        }

        public EnhancedButton(IntPtr javaRef, JniHandleOwnership jni)
            : base(javaRef, jni)
        {

        }

        /// <summary>
        /// Reads the typeface attribute and applies it with the normal style, then recycles the
        /// TypedArray, which must not be read after Recycle.
        /// </summary>
        private void SetCustomFont(Context ctx, IAttributeSet attrs)
        {
            var a = ctx.ObtainStyledAttributes(attrs, Resource.Styleable.EnhancedButton);
            var customFont = a.GetString(Resource.Styleable.EnhancedButton_typeface);

            SetTypeface(TypefaceCache.GetTypeface(ctx, customFont), TypefaceStyle.Normal);
            a.Recycle();

        }
    }
}
