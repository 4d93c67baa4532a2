using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;

namespace Nokia.Media.MusicClient.UIControls.Transitions
{
    /// <summary>
    /// Represents a base class for TransitionHepler Implementations
    /// </summary>
    public abstract class AnimatorHelperBase
    {
        /// <summary>
        /// Run once on the next Completed, then cleared; Remove drops it unrun.
        /// </summary>
        private Action _oneTimeAction;
        /// <summary>
        /// Parent container
        /// </summary>
        public FrameworkElement RootElement { get; set; }
        /// <summary>
        /// Accociated Stotryboard
        /// </summary>
        public Storyboard Storyboard { get; set; }
        /// <summary>
        /// Kickstarts a storyboard transition. 
        /// </summary>
        /// <param name="completionAction">A delegate to call when the storyboard gets completed.</param>
        public virtual void Begin(Action completionAction)
        {
            // Stop before Begin so a running storyboard restarts from the start; the seek pins it
            // to zero on the current tick.
            Storyboard.Stop();
            Storyboard.Begin();
            Storyboard.SeekAlignedToLastTick(TimeSpan.Zero);
            // Each Begin replaces any pending completion action; OnCompleted detaches this handler
            // again.
            Storyboard.Completed += OnCompleted;
            _oneTimeAction = completionAction;
        }
        /// <summary>
        /// Cleanup
        /// </summary>
        public virtual void Remove()
        {
            Storyboard.Stop();
            Storyboard.Completed -= OnCompleted;
            _oneTimeAction = null;
        }

        /// <summary>
        /// Setting the Target uielement for the storyboard
        /// </summary>
        /// <param name="target">Visual element to be associated with the storyboard</param>
        public void SetTarget(FrameworkElement target)
        {
            // Every child timeline gets the same target, whatever TargetName it had.
            foreach (var timeline in Storyboard.Children)
            {
                Storyboard.SetTarget(timeline, target);
            }
        }

        /// <summary>
        /// Setting the Target uielement for thegiven storyboard
        /// </summary>
        /// <param name="targets">A Dictionary having target name and corresponding element instance</param>
        /// <param name="sb">A storyboard instace which Target need to change</param>
        public void SetTargets(Dictionary<string, FrameworkElement> targets, Storyboard sb)
        {
            foreach (var kvp in targets)
            {
                // Timelines whose TargetName matches no key keep their target; keys matching no
                // timeline do nothing.
                var timelines =
                    sb.Children.Where(t => Storyboard.GetTargetName(t) == kvp.Key);

                foreach (var timeline in timelines)
                {
                    Storyboard.SetTarget(timeline, kvp.Value);
                }
            }
        }

        /// <summary>
        /// Setting the Target uielement for the storyboard
        /// </summary>
        /// <param name="targets">A Dictionary having target name and corresponding element instance</param>
        public void SetTargets(Dictionary<string, FrameworkElement> targets)
        {
            SetTargets(targets, Storyboard);
        }

        private void OnCompleted(object sender, EventArgs e)
        {
            // Unsubscribe first so one Begin yields at most one completion call.
            Storyboard.Completed -= OnCompleted;

            // Cleared before invoking, so an action that calls Begin again keeps the new action it
            // sets.
            var oneTimeAction = _oneTimeAction;
            if (oneTimeAction != null)
            {
                _oneTimeAction = null;
                oneTimeAction();
            }
        }
    }
}
