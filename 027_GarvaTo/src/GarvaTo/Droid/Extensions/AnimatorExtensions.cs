using Android.Animation;
using Android.Content;
using Android.OS;

namespace GarvaTo.Droid.Extensions
{
    /// <summary>
    /// Extensions to the android Animator class for backwards compatibility
    /// </summary>
    public static class AnimatorExtensions
    {
        /// <summary>
        /// Safely pauses an animator
        /// </summary>
        /// <param name="animator">the animator</param>
        public static void SafePause(this Animator animator)
        {
            // only apply to KitKat+ devices
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                // Animator.Pause and Resume only exist on KitKat and later, so older devices fall
                // back to Cancel and Start.
                animator.Pause();
            }
            else
            {
                // Rather than pausing simply cancel
                animator.Cancel();
            }
        }

        /// <summary>
        /// Safely resume a paused animator
        /// </summary>
        /// <param name="animator">the animator</param>
        public static void SafeResume(this Animator animator)
        {
            // only apply to KitKat+ devices
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                // Before KitKat the animation restarts from the beginning rather than from where
                // it was paused.
                animator.Resume();
            }
            else
            {
                // Rather than resuming simply start anew
                animator.Start();
            }
        }
    }
}
