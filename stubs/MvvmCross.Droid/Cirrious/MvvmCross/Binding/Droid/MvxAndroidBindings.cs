// Stand-in for MvvmCross's Android binding builder: the built-in view bindings (Click, LongClick, Visible, Hidden,
// two-way Text/Checked/Progress) and native visibility coercion.
using System;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Bindings.Target;

namespace Cirrious.MvvmCross.Binding.Droid
{
    public static class MvxAndroidBindings
    {
        public static void RegisterDefaults()
        {
            MvxDefaultBindingNames.Register(typeof(View), "Click");
            MvxDefaultBindingNames.Register(typeof(TextView), "Text");
            MvxDefaultBindingNames.Register(typeof(Button), "Click");
            MvxDefaultBindingNames.Register(typeof(CompoundButton), "Checked");
            MvxDefaultBindingNames.Register(typeof(ProgressBar), "Progress");
            MvxDefaultBindingNames.Register(typeof(ImageView), "ImageUrl");
            MvxDefaultBindingNames.Register(typeof(AdapterView), "ItemsSource");
        }

        public static IMvxTargetBinding Create(object target, string name)
        {
            var view = target as View;
            if (view == null) return null;
            switch (name)
            {
                case "Click":
                    if (view.GetType().GetProperty("Click") == null) return new ClickBinding(view, false);
                    break;
                case "LongClick":
                    if (view.GetType().GetProperty("LongClick") == null) return new ClickBinding(view, true);
                    break;
                case "Visible":
                    return new VisibleBinding(view, false);
                case "Hidden":
                    return new VisibleBinding(view, true);
                case "Text":
                    if (view is EditText edit) return new EditTextBinding(edit);
                    break;
                case "Checked":
                    if (view is CompoundButton compound) return new CheckedBinding(compound);
                    break;
                case "Progress":
                    if (view is SeekBar seekBar) return new SeekBarBinding(seekBar);
                    break;
            }
            return null;
        }

        public static object Coerce(object value, Type targetType)
        {
            if (targetType != typeof(ViewStates)) return null;
            switch (value)
            {
                case ViewStates states: return states;
                case bool b: return b ? ViewStates.Visible : ViewStates.Gone;
                case MvxVisibility visibility: return visibility == MvxVisibility.Visible ? ViewStates.Visible : visibility == MvxVisibility.Hidden ? ViewStates.Invisible : ViewStates.Gone;
                case null: return ViewStates.Gone;
                default: return null;
            }
        }

        private sealed class ClickBinding : MvxTargetBinding
        {
            private readonly bool _long;
            private ICommand _command;

            public ClickBinding(View view, bool longClick)
                : base(view)
            {
                _long = longClick;
                if (longClick) view.LongClick += OnLongClick;
                else view.Click += OnClick;
            }

            public override Type TargetType
            {
                get { return typeof(ICommand); }
            }

            private void OnClick(object sender, EventArgs e)
            {
                if (_command != null && _command.CanExecute(null)) _command.Execute(null);
            }

            private void OnLongClick(object sender, View.LongClickEventArgs e)
            {
                if (_command != null && _command.CanExecute(null)) _command.Execute(null);
                e.Handled = _command != null;
            }

            public override void SetValue(object value)
            {
                if (_command != null) _command.CanExecuteChanged -= OnCanExecuteChanged;
                _command = value as ICommand;
                if (_command != null) _command.CanExecuteChanged += OnCanExecuteChanged;
                RefreshEnabled();
            }

            private void OnCanExecuteChanged(object sender, EventArgs e)
            {
                StandIn.Android.AndroidHost.RunOnUiThread(RefreshEnabled);
            }

            private void RefreshEnabled()
            {
                if (!_long && Target is View view) view.Enabled = _command == null || _command.CanExecute(null);
            }

            protected override void Dispose(bool isDisposing)
            {
                if (Target is View view)
                {
                    if (_long) view.LongClick -= OnLongClick;
                    else view.Click -= OnClick;
                }
                if (_command != null) _command.CanExecuteChanged -= OnCanExecuteChanged;
                base.Dispose(isDisposing);
            }
        }

        private sealed class VisibleBinding : MvxConvertingTargetBinding
        {
            private readonly bool _inverted;

            public VisibleBinding(View view, bool inverted)
                : base(view)
            {
                _inverted = inverted;
            }

            public override Type TargetType
            {
                get { return typeof(bool); }
            }

            protected override void SetValueImpl(object target, object value)
            {
                bool visible = value is bool b && b;
                if (_inverted) visible = !visible;
                ((View)target).Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private sealed class EditTextBinding : MvxConvertingTargetBinding
        {
            public EditTextBinding(EditText view)
                : base(view)
            {
            }

            public override Type TargetType
            {
                get { return typeof(string); }
            }

            public override MvxBindingMode DefaultMode
            {
                get { return MvxBindingMode.TwoWay; }
            }

            protected override void SetValueImpl(object target, object value)
            {
                var edit = (EditText)target;
                var text = value as string ?? string.Empty;
                if (edit.Text != text) edit.Text = text;
            }

            public override void SubscribeToEvents()
            {
                if (Target is EditText edit) edit.AfterTextChanged += OnAfterTextChanged;
            }

            private void OnAfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
            {
                FireValueChanged(((EditText)sender).Text);
            }

            protected override void Dispose(bool isDisposing)
            {
                if (Target is EditText edit) edit.AfterTextChanged -= OnAfterTextChanged;
                base.Dispose(isDisposing);
            }
        }

        private sealed class CheckedBinding : MvxConvertingTargetBinding
        {
            public CheckedBinding(CompoundButton view)
                : base(view)
            {
            }

            public override Type TargetType
            {
                get { return typeof(bool); }
            }

            public override MvxBindingMode DefaultMode
            {
                get { return MvxBindingMode.TwoWay; }
            }

            protected override void SetValueImpl(object target, object value)
            {
                ((CompoundButton)target).Checked = value is bool b && b;
            }

            public override void SubscribeToEvents()
            {
                if (Target is CompoundButton button) button.CheckedChange += OnCheckedChange;
            }

            private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
            {
                FireValueChanged(e.IsChecked);
            }

            protected override void Dispose(bool isDisposing)
            {
                if (Target is CompoundButton button) button.CheckedChange -= OnCheckedChange;
                base.Dispose(isDisposing);
            }
        }

        private sealed class SeekBarBinding : MvxConvertingTargetBinding
        {
            public SeekBarBinding(SeekBar view)
                : base(view)
            {
            }

            public override Type TargetType
            {
                get { return typeof(int); }
            }

            public override MvxBindingMode DefaultMode
            {
                get { return MvxBindingMode.TwoWay; }
            }

            protected override void SetValueImpl(object target, object value)
            {
                ((SeekBar)target).Progress = value is int i ? i : 0;
            }

            public override void SubscribeToEvents()
            {
                if (Target is SeekBar bar) bar.ProgressChanged += OnProgressChanged;
            }

            private void OnProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
            {
                if (e.FromUser) FireValueChanged(e.Progress);
            }

            protected override void Dispose(bool isDisposing)
            {
                if (Target is SeekBar bar) bar.ProgressChanged -= OnProgressChanged;
                base.Dispose(isDisposing);
            }
        }
    }
}
