/*
 * Displays one promotional page: SetControls stores image, title and subtitle resource ids plus a
 * start-button flag, and ShowControls pushes them into the layout's views. SetControls may be
 * called before or after the view exists, so both it and OnViewCreated call ShowControls, which
 * does nothing until a nonzero title is stored. Separately, the ContentText label is bound to the
 * view model's Content.
 */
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
            // The TextView is looked up on first access and cached in _contentText, so later reads
            // skip FindViewById.
            get { return _contentText ?? (_contentText = View.FindViewById<TextView>(Resource.Id.ContentText)); }
        }

        private int _primaryImage;
        private int _secondaryImage;
        private int _title;
        private int _subtitle;
        private bool _showStartButton;

        public PlayMeFragment()
            : base(Resource.Layout.PlayMeFragment)
        {
        }

        /// <summary>
        /// Sets the page's two promotional images, its title and subtitle (resource ids) and
        /// whether it offers the start button; shown once the page's view exists.
        /// </summary>
        public void SetControls(int primaryImage, int secondaryImage, int title, int subtitle, bool showStartButton)
        {
            _primaryImage = primaryImage;
            _secondaryImage = secondaryImage;
            _title = title;
            _subtitle = subtitle;
            _showStartButton = showStartButton;
            // If the view is not created yet, OnViewCreated shows the stored values later.
            if (View != null)
            {
                ShowControls();
            }
        }

        public override void OnViewCreated(Android.Views.View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            ShowControls();
        }

        private void ShowControls()
        {
            // Zero is the fields' default, meaning SetControls has not supplied a title yet; for
            // example, when the view is created before SetControls runs, nothing is set until that
            // call.
            if (_title == 0)
            {
                return;
            }

            // The ?. operator skips any of these views that the layout lacks.
            View.FindViewById<ImageView>(Resource.Id.playme_image_primary)?.SetImageResource(_primaryImage);
            View.FindViewById<ImageView>(Resource.Id.playme_image_secondary)?.SetImageResource(_secondaryImage);
            View.FindViewById<TextView>(Resource.Id.playme_title)?.SetText(_title);
            View.FindViewById<TextView>(Resource.Id.playme_subtitle)?.SetText(_subtitle);
            var startButton = View.FindViewById(Resource.Id.playme_start_button);
            if (startButton != null)
            {
                // Gone rather than Invisible, so a hidden button takes no layout space.
                startButton.Visibility = _showStartButton ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
            }
        }

        protected override void OnCreateBindings()
        {
            base.OnCreateBindings();

            var bindingSet = this.CreateBindingSet<PlayMeFragment, PlayMeFragmentViewModel>();

            bindingSet.Bind<TextView>(ContentText).For(v => v.Text).To(vm => vm.Content);

            bindingSet.Apply();
        }
    }
}
