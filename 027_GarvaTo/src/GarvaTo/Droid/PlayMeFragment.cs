using Android.OS;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using GarvaTo.ViewModels.FTU;

namespace GarvaTo.Droid
{
    public class PlayMeFragment : Views.TabViewBase
    {
        private TextView _contentText;

        internal TextView ContentText
        {
            // Looked up once and cached; only valid after the fragment's view exists, otherwise
            // View is null.
            get { return _contentText ?? (_contentText = View.FindViewById<TextView>(Resource.Id.ContentText)); }
        }

        public PlayMeFragment()
            : base(Resource.Layout.PlayMeFragment)
        {
        }

        /// <summary>
        /// Binds ContentText to the view model's Content; nothing takes effect until Apply is
        /// called.
        /// </summary>
        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var bindingSet = this.CreateBindingSet<PlayMeFragment, PlayMeFragmentViewModel>();

            bindingSet.Bind<TextView>(ContentText).For(v => v.Text).To(vm => vm.Content);

            bindingSet.Apply();
        }
    }
}
