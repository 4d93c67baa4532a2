// Stand-in support: the binding context that is inflating a layout right now (list views made during inflation give it to
// their adapters, as MvvmCross's binding context stack does).
using System.Collections.Generic;
using Android.Content;

namespace Cirrious.MvvmCross.Binding.Droid.BindingContext
{
    public static class MvxAndroidBindingContextHelpers2
    {
        [System.ThreadStatic]
        private static Stack<IMvxAndroidBindingContext> _stack;

        public static void Push(IMvxAndroidBindingContext context)
        {
            (_stack ?? (_stack = new Stack<IMvxAndroidBindingContext>())).Push(context);
        }

        public static void Pop()
        {
            _stack?.Pop();
        }

        public static IMvxAndroidBindingContext Current(Context context)
        {
            if (_stack != null && _stack.Count > 0) return _stack.Peek();
            return new MvxAndroidBindingContext(context, new MvxSimpleLayoutInflater(Android.Views.LayoutInflater.From(context)));
        }
    }
}
