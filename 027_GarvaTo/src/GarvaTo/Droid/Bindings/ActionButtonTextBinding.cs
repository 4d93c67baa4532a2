using System;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using GarvaTo.Droid.UIControls;

namespace GarvaTo.Droid.Bindings
{
    /// <summary>
    /// "Text" of an action button: its label.
    /// </summary>
    public class ActionButtonTextBinding : MvxTargetBinding
    {
        private readonly ActionButton _button;

        public ActionButtonTextBinding(ActionButton button)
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
            get { return typeof(string); }
        }

        public override void SetValue(object value)
        {
            _button.Text = value == null ? string.Empty : value.ToString();
        }
    }
}
