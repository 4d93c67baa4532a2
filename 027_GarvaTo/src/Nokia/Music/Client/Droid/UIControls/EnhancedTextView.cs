using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Nokia.Music.Client.Droid.UIControls
{
    /// <summary>
    /// Text view drawn in the font named by its typeface attribute.
    /// </summary>
    public class EnhancedTextView : TextView
    {
        public EnhancedTextView(Context context)
            : base(context)
        {
        }

        public EnhancedTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            SetCustomFont(context, attrs);
        }

        public EnhancedTextView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            SetCustomFont(context, attrs);
        }

        public EnhancedTextView(IntPtr javaRef, JniHandleOwnership jni)
            : base(javaRef, jni)
        {
        }

        private void SetCustomFont(Context context, IAttributeSet attrs)
        {
            var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.EnhancedTextView);
            var customFont = a.GetString(Resource.Styleable.EnhancedTextView_typeface);
            SetTypeface(TypefaceCache.GetTypeface(context, customFont), TypefaceStyle.Normal);
            a.Recycle();
        }
    }
}
