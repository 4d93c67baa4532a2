using System;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using GarvaTo.Droid.UIControls;

namespace GarvaTo.Droid.Bindings
{
    /// <summary>
    /// "Image" of an action button: the icon's drawable resource id.
    /// </summary>
    public class ActionButtonImageBinding : MvxTargetBinding
    {
        private readonly ActionButton _button;

        public ActionButtonImageBinding(ActionButton button)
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
            get { return typeof(int); }
        }

        public override void SetValue(object value)
        {
            _button.Image = value is int ? (int)value : 0;
        }
    }
}
