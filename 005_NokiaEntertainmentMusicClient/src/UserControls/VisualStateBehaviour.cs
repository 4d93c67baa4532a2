namespace Nokia.Entertainment.Music.Client.UserControls
{
    using System;
    using Nokia.Entertainment.Music.Client.Logging;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// Behaviour providing a way to work w/ the VisualStateManager in a MVVM-friendly way.
    /// </summary>
    internal static class VisualStateBehaviour
    {
        /// <summary>
        /// Gets the current state property.
        /// </summary>
        public static string GetCurrentState(DependencyObject obj)
        {
            return (string)obj.GetValue(CurrentStateProperty);
        }

        /// <summary>
        /// Sets the current state property.
        /// </summary>
        public static void SetCurrentState(DependencyObject obj, string value)
        {
            obj.SetValue(CurrentStateProperty, value);
        }

        /// <summary>
        /// Dependency property that can be attached to any control.
        /// </summary>
        public static readonly DependencyProperty CurrentStateProperty =
           DependencyProperty.RegisterAttached("CurrentState", typeof(string), typeof(VisualStateBehaviour),
                                               new PropertyMetadata(null, TransitionToState));

        /// <summary>
        /// Implementation of the behaviour's state transition.
        /// </summary>
        private static void TransitionToState(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Anything that is not a Control throws, since GoToState accepts only controls.
            Control control = sender as Control;

            if (control != null)
            {
                // Transitions are animated; a false result, such as an unknown state name, is only
                // logged and leaves the current state in place.
                bool result = VisualStateManager.GoToState(control, (string)e.NewValue, true);
                Logger.Debug("VisualStateBehaviour", "GoToState:{0}", result);
            }
            else
            {
                throw new ArgumentException("CurrentState can only be applied to types that inherit from FrameworkElement");
            }
        }
    }
}
