// Stand-in for android.view.LayoutInflater: reads the app's layout files (res/layout/NAME.xml) and builds the views
// they name, with ids from the app's Resource class. Factory hooks let the MvvmCross stand-in see each view's attributes.
using System;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context)
        {
            Context = context;
        }

        protected LayoutInflater(LayoutInflater original, Context newContext)
        {
            Context = newContext;
            Factory = original.Factory;
            Factory2 = original.Factory2;
            ViewCreated = original.ViewCreated;
        }

        public Context Context { get; private set; }

        public IFactory Factory { get; set; }

        public IFactory2 Factory2 { get; set; }

        /// <summary>Stand-in hook: called for every view made from a layout element, with that element's attributes.</summary>
        public Action<View, IAttributeSet> ViewCreated { get; set; }

        public static LayoutInflater FromContext(Context context)
        {
            return From(context);
        }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public virtual LayoutInflater CloneInContext(Context newContext)
        {
            return new LayoutInflater(this, newContext);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            return StandIn.Android.LayoutReader.Inflate(this, resource, root, attachToRoot);
        }

        public View CreateView(string name, string prefix, IAttributeSet attrs)
        {
            return StandIn.Android.LayoutReader.CreateView(this, (prefix ?? string.Empty) + name, attrs);
        }

        public interface IFactory : Android.Runtime.IJavaObject
        {
            View OnCreateView(string name, Context context, IAttributeSet attrs);
        }

        public interface IFactory2 : IFactory
        {
            View OnCreateView(View parent, string name, Context context, IAttributeSet attrs);
        }
    }
}
