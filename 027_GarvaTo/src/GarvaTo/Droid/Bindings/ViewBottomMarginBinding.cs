using System;
using Android.Content;
using Android.Views;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;


namespace GarvaTo.Droid.Bindings
{
    /// <summary>
    /// One-way MvvmCross target binding that sets a view's bottom margin from a dp value.
    /// </summary>
    public class ViewBottomMarginBinding : MvxTargetBinding
    {
        private readonly View _view;
        public const string BindingName = "BottomMargin";

        internal ViewBottomMarginBinding(View view) : base(view)
        {
            _view = view;
        }

        public override void SetValue(object value)
        {
            // Anything that is not a boxed int is ignored, so a null value leaves the current
            // margin in place.
            if (_view == null || !(value is int)) return;

            var margin = value as int?;

            // Views whose layout params carry no margins are skipped without an error.
            if (margin.HasValue && _view.LayoutParameters is ViewGroup.MarginLayoutParams)
            {
                (_view.LayoutParameters as ViewGroup.MarginLayoutParams).BottomMargin =
                    DpToPx(_view.Context, margin.Value);
            }
        }

        ///<summary>
        /// Converts the given Dp value to the scaled pixel size of the specified
        /// context's display
        ///</summary>
        ///<param name="context"> The android context, used to get screen density</param>
        ///<param name="dp">The dp value to convert into pixels</param>
        ///<returns>The given dp value in pixels</returns>
        private int DpToPx(Context context, int dp)
        {
            // Truncates toward zero, so 3 dp at density 1.5 gives 4 px (from 4.5).
            return (int)(dp*context.Resources.DisplayMetrics.Density);
        }

        public override Type TargetType
        {
            get { return typeof (int); }
        }

        /// <summary>
        /// OneWay: the margin follows the source and is never written back.
        /// </summary>
        public override MvxBindingMode DefaultMode { get { return MvxBindingMode.OneWay; } }

    }
} 
