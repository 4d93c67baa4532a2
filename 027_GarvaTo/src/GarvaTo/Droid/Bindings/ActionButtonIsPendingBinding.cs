using System;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using GarvaTo.Droid.UIControls;

namespace GarvaTo.Droid.Bindings
{
    /// <summary>
    /// "IsPending" of an action button: the spinner shows in place of the icon while true.
    /// </summary>
    public class ActionButtonIsPendingBinding : MvxTargetBinding
    {
        private readonly ActionButton _button;

        public ActionButtonIsPendingBinding(ActionButton button)
            : base(button)
        {
            _button = button;
        }

        public override MvxBindingMode DefaultMode
        {
            get { return MvxBindingMode.OneWay; }
        }

        public override Type TargetType
        {
            get { return typeof(bool); }
        }

        public override void SetValue(object value)
        {
            _button.IsPending = value is bool && (bool)value;
        }
    }
}
