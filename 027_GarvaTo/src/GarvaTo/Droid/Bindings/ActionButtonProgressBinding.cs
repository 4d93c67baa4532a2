using System;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using GarvaTo.Droid.UIControls;

namespace GarvaTo.Droid.Bindings
{
    /// <summary>
    /// "Progress" of an action button: a download's progress, given either as a fraction (0 to 1)
    /// or as a percentage.
    /// </summary>
    public class ActionButtonProgressBinding : MvxTargetBinding
    {
        private readonly ActionButton _button;

        public ActionButtonProgressBinding(ActionButton button)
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
            if (value is double || value is float)
            {
                var fraction = Convert.ToDouble(value);
                _button.Progress = (int)Math.Round(fraction <= 1 ? fraction * 100 : fraction);
            }
            else if (value is int)
            {
                _button.Progress = (int)value;
            }
            else
            {
                _button.Progress = 0;
            }
        }
    }
}
