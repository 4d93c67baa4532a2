using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.UIControls
{
    /// <summary>
    /// GarvaTo Action button. Created for ShowdownActivity, to possibly be used throughout the app
    /// </summary>
    public class ActionButton : RelativeLayout
    {
        private TextView _text;
        private ImageView _image;
        private ProgressBar _progress;
        private ProgressBar _pendingProgress;
        private bool _isPending;
        private ViewStates _imageVisibleBeforePending;
        private int _imageResId;
        private int _offlineButtonResourceId;
        private bool _disablePressedState;

        /// <summary>
        /// Gets or sets the text on the action button.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            get
            {
                // The children are null when the JNI handle constructor is used, because it never
                // inflates the layout. Every accessor guards against that.
                return _text != null ? _text.Text : null;
            }
            set
            {
                if (_text != null)
                {
                    _text.Text = value;
                    _text.RequestLayout();
                }
            }
        }

        public int Image
        {
            get
            {
                return _imageResId;
            }
            set
            {
                // The id is stored only once the icon view exists. A missing layout attribute
                // gives 0.
                if (_image != null)
                {
                    _imageResId = value;
                    _image.SetImageResource(value);
                }
            }
        }

        public ViewStates ImageVisible
        {
            get
            {
                return _image == null ? ViewStates.Gone : _image.Visibility;
            }
            set
            {
                if (_image != null)
                {
                    _image.Visibility = value;
                }
            }
        }

        public int OfflineButtonResourceId
        {
            get
            {
                return _offlineButtonResourceId;
            }

            set
            {
                _offlineButtonResourceId = value;
                // Requires this view or one of its descendants to carry the actionButton id and
                // hold the actionButtonProgressBar.
                SetProgressDrawable(_offlineButtonResourceId);
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether or not this button should a different style for the button
        /// press that mimics the highlighted button.
        /// </summary>
        /// <value>
        /// True if the button style is affected by the highlighted colours, otherwise this button style
        /// is consistent with the other buttons and match the button pressed as well.
        /// </value>
        public bool DisablePressedState
        {
            get
            {
                return _disablePressedState;
            }

            set
            {
                _disablePressedState = value;

                if (value)
                {
                    // With the pressed state disabled, the touch mask frame gets the button
                    // background. Enabling it clears that background. Both branches need the
                    // inflated layout.
                    FindViewById<FrameLayout>(Resource.Id.actionButtonTouchMaskForegroundFrameLayout).Background = ContextCompat.GetDrawable(this.Context, Resource.Drawable.actionbutton_background);
                }
                else
                {
                    FindViewById<FrameLayout>(Resource.Id.actionButtonTouchMaskForegroundFrameLayout).Background = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the CurrentProgress of the actions button's progress bar.
        /// </summary>
        public int Progress
        {
            get
            {
                return _progress == null ? 0 : _progress.Progress;
            }
            set
            {
                if (_progress != null)
                {
                    _progress.Progress = value;
                }
            }
        }

        public bool IsPending
        {
            get
            {
                return _isPending;
            }
            set
            {
                // Nothing changes, including _isPending, unless both the icon and the pending
                // spinner exist.
                if (_image != null && _pendingProgress != null)
                {
                    if (!_isPending)
                    {
                        _imageVisibleBeforePending = _image.Visibility;
                    }
                    _isPending = value;
                    _image.Visibility = _isPending ? ViewStates.Gone : _imageVisibleBeforePending;
                    // The pending spinner is shown and indeterminate only while pending.
                    _pendingProgress.Visibility = _isPending ? ViewStates.Visible : ViewStates.Gone;
                    _pendingProgress.Indeterminate = _isPending;
                }
            }
        }

        public ActionButton(Context context)
            : base(context)
        {
            Initialize(context);
        }

        public ActionButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public ActionButton(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java instance. No inflation or
        /// attribute reading happens here.
        /// </summary>
        public ActionButton(IntPtr javaRef, JniHandleOwnership jni)
            : base(javaRef, jni)
        {
        }

        private void SetProgressDrawable(int resourceId)
        {
            FindViewById<ActionButton>(Resource.Id.actionButton).FindViewById<ProgressBar>(Resource.Id.actionButtonProgressBar)
                .ProgressDrawable = ContextCompat.GetDrawable(Context, resourceId);
        }

        /// <summary>
        /// Initialize the actionbutton
        /// </summary>
        /// <param name="context">the application context</param>
        /// <param name="attributes">attributes passed in from the layout xml, can be null</param>
        private void Initialize(Context context, IAttributeSet attributes = null)
        {
            // inflate the layout so the children are attached
            LayoutInflater inflator = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Attaching to this puts the children under the button itself, so FindViewById on this
            // finds them.
            inflator.Inflate(Resource.Layout.actionbutton_layout, this, true);
            _text = FindViewById<TextView>(Resource.Id.actionButtonTextView);
            _image = FindViewById<ImageView>(Resource.Id.actionButtonIconImageView);
            _progress = FindViewById<ProgressBar>(Resource.Id.actionButtonProgressBar);
            _pendingProgress = FindViewById<ProgressBar>(Resource.Id.actionButtonPendingProgressBar);

            // if we have custom attributes, set the text and progress visibility
            if (attributes != null)
            {
                // use the attributes set in the layout xml to set the default text and icon visibility
                TypedArray buttonAttributes = context.ObtainStyledAttributes(attributes, Resource.Styleable.ActionButton);
                int textResId = buttonAttributes.GetResourceId(Resource.Styleable.ActionButton_Text, 0);
                // A resource id of 0 means the attribute was not set.
                if (textResId > 0)
                {
                    Text = this.Resources.GetString(textResId);
                }
                
                Image = buttonAttributes.GetResourceId(Resource.Styleable.ActionButton_Image, default(int)); // R.Drawable

                // int.MaxValue is the "not set" sentinel. Only a real value caps the text width.
                float maxTextWidth = buttonAttributes.GetDimension(Resource.Styleable.ActionButton_MaxTextWidth, int.MaxValue);
                if (maxTextWidth < int.MaxValue)
                {
                    _text.SetMaxWidth((int)maxTextWidth);
                    // Zero width with weight 1 lets the text take the remaining space, so the
                    // text's parent must be a LinearLayout.
                    _text.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1f);
                }

                buttonAttributes.Recycle();
            }
        }
    }
}
