/*
 * One page of the first-run tour, showing a background, an icon, a title and a message, with a
 * controls label and an optional Next button. The constructor copies its values into both fields
 * and Arguments. OnCreateView reads them back from Arguments, so a fragment rebuilt through the
 * parameterless constructor shows the same content. ExecuteParallax, called by
 * ParallaxPageTransformer while paging, moves the background and texts at different rates. It
 * relies on the views stored by OnCreateView.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Nokia.Music.Client.Droid;
using Android.Support.V4.App;
using Nokia.Music.Client.Droid.ClientSpecific;

namespace Nokia.Music.Client.Droid
{
    public class PlayMeFragment : MvxFragment, ParallaxPageTransformer.IParallaxView
    {
        private int _backgroundImgResId;
        private int _iconImg;
        private int _messageText;
        private int _titleText;
        private bool _showNextButton;
        private ImageView _backgroundImg;
        private TextView _title;
        private TextView _message;
        /// <summary>
        /// Not stored in Arguments, so a fragment built by the parameterless constructor has a null
        /// listener.
        /// </summary>
        private View.IOnClickListener _clickListener;

        public PlayMeFragment(int backgroundImgId, int iconImgId, int title, int message, View.IOnClickListener clickListener, bool showNextButton = false)
        {
            this._backgroundImgResId = backgroundImgId;
            this._iconImg = iconImgId;
            this._messageText = message;
            this._titleText = title;
            this._clickListener = clickListener;
            this._showNextButton = showNextButton;

            var args = new Bundle();
            args.PutInt("backgroundImgId", backgroundImgId);
            args.PutInt("iconImgId", iconImgId);
            args.PutInt("title", title);
            args.PutInt("message", message);
            args.PutBoolean("showNextButton", showNextButton);
            this.Arguments = args;
        }

        /// <summary>
        /// Used by the framework when it recreates the fragment; values come from Arguments.
        /// </summary>
        public PlayMeFragment()
        {
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Arguments take precedence over the fields set by the constructor.
            var args = this.Arguments;
            if (args != null)
            {
                this._backgroundImgResId = args.GetInt("backgroundImgId");
                this._iconImg = args.GetInt("iconImgId");
                this._titleText = args.GetInt("title");
                this._messageText = args.GetInt("message");
                this._showNextButton = args.GetBoolean("showNextButton");
            }

            // attachToRoot is false because the pager adds the returned view itself.
            var view = inflater.Inflate(Resource.Layout.playme_item, container, false);

            this._backgroundImg = view.FindViewById<ImageView>(Resource.Id.imgPlayMeBg);
            this._backgroundImg.SetBackgroundResource(this._backgroundImgResId);

            var icon = view.FindViewById<ImageView>(Resource.Id.imgPlayMeIcon);
            icon.SetImageResource(this._iconImg);

            this._title = view.FindViewById<TextView>(Resource.Id.txtPlayMeTitle);
            this._title.SetText(this._titleText);

            this._message = view.FindViewById<TextView>(Resource.Id.txtPlayMeMessage);
            this._message.SetText(this._messageText);

            var controls = view.FindViewById<TextView>(Resource.Id.txtPlayMeControls);
            controls.SetOnClickListener(this._clickListener);
            controls.SetAllCaps(true);

            // Invisible rather than Gone keeps the controls label's layout space while the Next
            // button, sharing the same listener, takes its place.
            if (this._showNextButton)
            {
                controls.Visibility = ViewStates.Invisible;
                var nextBtn = view.FindViewById<Button>(Resource.Id.btnNext);
                nextBtn.Visibility = ViewStates.Visible;
                nextBtn.SetOnClickListener(this._clickListener);
                nextBtn.SetAllCaps(true);
            }

            return view;
        }

        /// <summary>
        /// Each view moves by its own fraction of the page width. For example, at position 0.5 on a
        /// 1000-pixel page, the background shifts -150, the title 175 and the message 400, so the
        /// background moves opposite to the texts.
        /// </summary>
        public void ExecuteParallax(float position)
        {
            this._backgroundImg.TranslationX = -position * 0.3f * this.View.Width;
            this._title.TranslationX = position * 0.35f * this.View.Width;
            this._message.TranslationX = position * 0.8f * this.View.Width;
        }
    }
}
