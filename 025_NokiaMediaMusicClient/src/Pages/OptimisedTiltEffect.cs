namespace Nokia.Media.MusicClient.Pages
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Tiltable
    /// </summary>
    public class OptimisedTiltEffect : DependencyObject
    {
        /// <summary>
        /// Is Tiltable
        /// </summary>
        public static readonly DependencyProperty IsTiltEnabledProperty = DependencyProperty.RegisterAttached("IsTiltEnabled", typeof(bool), typeof(OptimisedTiltEffect), new PropertyMetadata(OnIsTiltEnabledChanged));

        /// <summary>
        /// Is Tiltable
        /// </summary>
        /// <param name="source">Source</param>
        /// <returns>Tiltable</returns>
        public static bool GetIsTiltEnabled(DependencyObject source)
        {
            return (bool)source.GetValue(IsTiltEnabledProperty);
        }

        /// <summary>
        /// Is Tiltable
        /// </summary>
        /// <param name="source">Source</param>
        /// <param name="value">Tiltable</param>
        public static void SetIsTiltEnabled(DependencyObject source, bool value)
        {
            source.SetValue(IsTiltEnabledProperty, value);
        }

        /// <summary>
        /// Apply Tilt Effect
        /// </summary>
        /// <param name="element">Element</param>
        private static void ApplyTiltEffect(FrameworkElement element)
        {
            // Add render transform
            element.ManipulationCompleted += TiltEffect_ManipulationCompleted;
            // Scaling about the centre makes the element shrink evenly toward its middle instead
            // of toward its top-left corner.
            element.RenderTransformOrigin = new Point(0.5, 0.5);
            ScaleTransform scaletransform = new ScaleTransform();

            // Taller elements shrink by a smaller factor, so the pixel change stays modest: a
            // 100-high element loses 4, a 300-high one 9, a 500-high one 10.
            if (element.ActualHeight < 180)
            {
                scaletransform.ScaleX = 0.96;
                scaletransform.ScaleY = 0.96;
            }

            else if (element.ActualHeight < 360)
            {
                scaletransform.ScaleX = 0.97;
                scaletransform.ScaleY = 0.97;
            }

            else
            {
                scaletransform.ScaleX = 0.98;
                scaletransform.ScaleY = 0.98;
            }

            // This replaces any render transform the element already had, and the removal step
            // sets it to null rather than restoring the old one.
            element.RenderTransform = scaletransform;
        }

        /// <summary>
        /// On Is Tiltable Changed
        /// </summary>
        /// <param name="target">Target</param>
        /// <param name="args">Args</param>
        private static void OnIsTiltEnabledChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            // Only framework elements get the handler; on any other target the setting has no
            // effect.
            if (target is FrameworkElement)
            {
                // Turning the flag off detaches the start handler, but a transform already applied
                // stays until the current touch completes.
                if ((bool)args.NewValue)
                {
                    (target as FrameworkElement).ManipulationStarted += TiltEffect_ManipulationStarted;
                }

                else
                {
                    (target as FrameworkElement).ManipulationStarted -= TiltEffect_ManipulationStarted;
                }
            }
        }

        /// <summary>
        /// Remove Tilt Effect
        /// </summary>
        /// <param name="element">Element</param>
        private static void RemoveTiltEffect(FrameworkElement element)
        {
            // Remove render transform
            element.ManipulationCompleted -= TiltEffect_ManipulationCompleted;
            // Dropping the transform returns the element to full size once the touch ends.
            element.RenderTransform = null;
        }

        /// <summary>
        /// Tiles Effect Manipulation Completed
        /// </summary>
        /// <param name="sender"> Sender </param>
        /// <param name="e"> Manipulation Completed Event Args </param>
        private static void TiltEffect_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
             // Each completed touch detaches this handler, so every start adds exactly one
             // completed handler and handlers do not pile up.
             OptimisedTiltEffect.RemoveTiltEffect(sender as FrameworkElement);
        }

        /// <summary>
        /// Tiles Effect Manipulation Started
        /// </summary>
        /// <param name="sender"> Sender </param>
        /// <param name="e"> Manipulation Started Event Args </param>
        private static void TiltEffect_ManipulationStarted(object sender, ManipulationStartedEventArgs e)
        {
             OptimisedTiltEffect.ApplyTiltEffect(sender as FrameworkElement);
        }
    }
}
