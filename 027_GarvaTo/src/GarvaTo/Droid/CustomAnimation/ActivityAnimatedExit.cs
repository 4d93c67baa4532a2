using System;

namespace GarvaTo.Droid.CustomAnimation
{
    /// <summary>
    /// An activity that plays an exit animation before the next activity is opened over it.
    /// </summary>
    public interface ActivityAnimatedExit
    {
        /// <summary>
        /// Plays the exit animation, then calls onAnimationEnd.
        /// </summary>
        void RunExitAnimation(Action onAnimationEnd);
    }
}
