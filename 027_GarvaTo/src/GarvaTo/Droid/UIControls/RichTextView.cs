/*
 * A TextView subclass with no behaviour of its own; all four constructors pass straight to
 * TextView, including the IntPtr and JniHandleOwnership one used to wrap an existing Java object.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarvaTo.Features.Utilities;

namespace GarvaTo.Droid.UIControls
{
    public class RichTextView : TextView
    {
        public RichTextView(Context context)
            : base(context)
        {
        }

        public RichTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public RichTextView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public RichTextView(IntPtr javaRef, JniHandleOwnership jni)
            : base(javaRef, jni)
        {
        }
    }
}
