// Stand-in for Cirrious.MvvmCross.Binding.Droid.BindingContext.MvxAndroidBindingContext (MvvmCross): inflates layouts and
// binds every view that has an MvxBind attribute to this context's DataContext.
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Bindings;

namespace Cirrious.MvvmCross.Binding.Droid.BindingContext
{
    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        private readonly Context _droidContext;

        public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflater layoutInflater, object source = null)
            : base(source)
        {
            _droidContext = droidContext;
            LayoutInflater = layoutInflater;
        }

        public IMvxLayoutInflater LayoutInflater { get; set; }

        public View BindingInflate(int resourceId, ViewGroup viewGroup)
        {
            return BindingInflate(resourceId, viewGroup, viewGroup != null);
        }

        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            var baseInflater = LayoutInflater?.LayoutInflater ?? Android.Views.LayoutInflater.From(_droidContext);
            var inflater = baseInflater.CloneInContext(_droidContext);
            var bindings = new List<KeyValuePair<object, IMvxUpdateableBinding>>();
            var binder = new MvxBinder();
            var previous = inflater.ViewCreated;
            inflater.ViewCreated = (view, attrs) =>
            {
                previous?.Invoke(view, attrs);
                var text = attrs?.GetAttributeValue(null, "MvxBind");
                if (string.IsNullOrWhiteSpace(text)) return;
                foreach (var description in MvxBindingDescriptionParser.Parse(text))
                {
                    bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(view, binder.Bind(DataContext, view, description)));
                }
            };
            View result;
            MvxAndroidBindingContextHelpers2.Push(this);
            try
            {
                result = inflater.Inflate(resourceId, viewGroup, attachToRoot);
            }
            finally
            {
                MvxAndroidBindingContextHelpers2.Pop();
            }
            if (bindings.Count > 0) RegisterBindingsWithClearKey(result, bindings);
            return result;
        }
    }
}
