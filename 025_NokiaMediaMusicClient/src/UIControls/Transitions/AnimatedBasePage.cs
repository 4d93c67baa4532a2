using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace Nokia.Media.MusicClient.UIControls.Transitions
{
    /// <summary>
    /// A page that plays a transition when it is navigated to or from. The page picks the
    /// animation per case (GetAnimation) and is told when the arrival animation has finished
    /// (AnimationsComplete); pages defer their data binding until then.
    /// </summary>
    public abstract class AnimatedBasePage : PhoneApplicationPage
    {
        private AnimatorHelperBase _currentAnimation;

        /// <summary>
        /// Gets or sets the element the transitions animate; the page itself when not set.
        /// </summary>
        public FrameworkElement AnimationContext { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a dialog (message, context menu, jump list) is
        /// open over the page. The back key closes such a dialog instead of leaving the page.
        /// </summary>
        public bool IsDialogOpen { get; set; }

        /// <summary>
        /// Gets or sets the open dialog, if the page knows it.
        /// </summary>
        public object OpenDialog { get; set; }

        /// <summary>
        /// Called when the animation of the given case has finished (or at once when there is none).
        /// </summary>
        protected virtual void AnimationsComplete(AnimationType animationType)
        {
        }

        /// <summary>
        /// The animation for the given case; null plays none.
        /// </summary>
        protected virtual AnimatorHelperBase GetAnimation(AnimationType animationType, Uri toOrFrom)
        {
            return null;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            var animationType = e.NavigationMode == NavigationMode.Back
                                    ? AnimationType.NavigateBackwardIn
                                    : AnimationType.NavigateForwardIn;
            RunAnimation(animationType, e.Uri);
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);
            if (e.Cancel)
            {
                return;
            }

            var animationType = e.NavigationMode == NavigationMode.Back
                                    ? AnimationType.NavigateBackwardOut
                                    : AnimationType.NavigateForwardOut;
            RunAnimation(animationType, e.Uri);
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            base.OnBackKeyPress(e);
            var menu = OpenDialog as ContextMenu;
            if (!e.Cancel && IsDialogOpen && menu != null)
            {
                menu.IsOpen = false;
                e.Cancel = true;
            }
        }

        private void RunAnimation(AnimationType animationType, Uri toOrFrom)
        {
            if (_currentAnimation != null)
            {
                _currentAnimation.Remove();
                _currentAnimation = null;
            }

            var animation = GetAnimation(animationType, toOrFrom);
            if (animation == null || animation.Storyboard == null)
            {
                AnimationsComplete(animationType);
                return;
            }

            if (animation.RootElement == null)
            {
                animation.RootElement = AnimationContext ?? this;
            }

            _currentAnimation = animation;
            animation.Begin(() =>
            {
                if (ReferenceEquals(_currentAnimation, animation))
                {
                    _currentAnimation = null;
                }

                AnimationsComplete(animationType);
            });
        }
    }
}
