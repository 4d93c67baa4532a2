namespace Nokia.Media.MusicClient.UIControls.Behaviours
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interactivity;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Triggers an animation that disables the associated button for 1 second.
    /// </summary>
    public class PreventDoubleClickAction : TriggerAction<Button>
    {
        /// <summary>
        /// Invokes the action.
        /// </summary>
        /// <param name="parameter">The parameter to the action. If the action does not require a parameter,
        /// the parameter may be set to a null reference.</param>
        protected override void Invoke(object parameter)
        {
            Button button = AssociatedObject;
            // One second is used both for the key frames and for the storyboard, so the button is
            // re-enabled just as the storyboard ends.
            Duration duration = new Duration(TimeSpan.FromSeconds(1));

            ObjectAnimationUsingKeyFrames animation = new ObjectAnimationUsingKeyFrames();
            animation.Duration = duration;

            DiscreteObjectKeyFrame startFrame = new DiscreteObjectKeyFrame();
            startFrame.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0));
            startFrame.Value = false;

            DiscreteObjectKeyFrame endFrame = new DiscreteObjectKeyFrame();
            endFrame.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1));
            // The last frame sets true, so the value held after the storyboard finishes leaves the
            // button enabled.
            endFrame.Value = true;

            animation.KeyFrames.Add(startFrame);
            animation.KeyFrames.Add(endFrame);

            Storyboard story = new Storyboard();
            story.Duration = duration;
            story.Children.Add(animation);
            Storyboard.SetTarget(animation, button);
            Storyboard.SetTargetProperty(animation, new PropertyPath("(IsEnabled)"));

            // Each click builds and starts a new storyboard on the same button.
            story.Begin();
        }
    }
}
