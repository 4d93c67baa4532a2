// Stand-in for Cirrious.MvvmCross.Binding.Droid.Views.MvxListItemView (MvvmCross): an item's view bound to the item.
using Android.Content;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;

namespace Cirrious.MvvmCross.Binding.Droid.Views
{
    public class MvxListItemView : FrameLayout, IMvxBindingContextOwner
    {
        private readonly int _templateId;

        public MvxListItemView(Context context, IMvxLayoutInflater layoutInflater, object dataContext, int templateId)
            : base(context)
        {
            _templateId = templateId;
            var bindingContext = new MvxAndroidBindingContext(context, layoutInflater, dataContext);
            BindingContext = bindingContext;
            Content = bindingContext.BindingInflate(templateId, this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public Android.Views.View Content { get; private set; }

        public int TemplateId
        {
            get { return _templateId; }
        }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }
    }
}
