// Stand-in for Windows.UI.Xaml.Controls.Primitives.ButtonBase (Windows Runtime) (Click, then the bound Command; CanExecute drives IsEnabled).
using System;
using System.Windows.Input;
using Windows.UI.Xaml.Input;

namespace Windows.UI.Xaml.Controls.Primitives
{
    public abstract class ButtonBase : ContentControl
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(ButtonBase), new PropertyMetadata(null, OnCommandChanged));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(ButtonBase), new PropertyMetadata(null, (d, e) => ((ButtonBase)d).UpdateCanExecute()));

        public static readonly DependencyProperty ClickModeProperty =
            DependencyProperty.Register("ClickMode", typeof(ClickMode), typeof(ButtonBase), null);

        public static readonly DependencyProperty IsPressedProperty =
            DependencyProperty.Register("IsPressed", typeof(bool), typeof(ButtonBase), null);

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public ClickMode ClickMode
        {
            get => (ClickMode)GetValue(ClickModeProperty);
            set => SetValue(ClickModeProperty, value);
        }

        public bool IsPressed
        {
            get => (bool)GetValue(IsPressedProperty);
            protected set => SetValue(IsPressedProperty, value);
        }

        public bool IsFocused => StandIn.WinRT.FocusTracker.Focused == this;

        public bool IsMouseOver => false;

        public event RoutedEventHandler Click;

        protected virtual void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            var command = Command;
            if (command != null && command.CanExecute(CommandParameter)) command.Execute(CommandParameter);
        }

        /// <summary>What a user's tap does (the launcher's `tap`).</summary>
        internal void PerformClick() => OnClick();

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (ButtonBase)d;
            if (e.OldValue is ICommand old) old.CanExecuteChanged -= button.OnCanExecuteChanged;
            if (e.NewValue is ICommand now) now.CanExecuteChanged += button.OnCanExecuteChanged;
            button.UpdateCanExecute();
        }

        private void OnCanExecuteChanged(object sender, EventArgs e) => UpdateCanExecute();

        private void UpdateCanExecute()
        {
            var command = Command;
            if (command == null) return;
            IsEnabled = command.CanExecute(CommandParameter);
        }
    }
}
