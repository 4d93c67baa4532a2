// Stand-in for java.lang.CharSequence as bound by Xamarin.Android.
using Android.Runtime;

namespace Java.Lang
{
    public interface ICharSequence : IJavaObject
    {
        int Length();

        char CharAt(int index);
    }
}
