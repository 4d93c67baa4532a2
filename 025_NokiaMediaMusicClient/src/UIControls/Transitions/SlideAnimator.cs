using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Nokia.Media.MusicClient.UIControls.Transitions
{
    /// <summary>
    /// Slide Animator Helper
    /// </summary>
    public class SlideAnimator : AnimatorHelperBase
    {
        /// <summary>
        /// SlideType
        /// </summary>
        public enum SlideType
        {
            /// <summary>
            /// SlideUp
            /// </summary>
            Up,
            /// <summary>
            /// SlideDown
            /// </summary>
            Down
        }

        /// <summary>
        /// Static and overwritten by each construction; each instance keeps its own reference
        /// through Storyboard.
        /// </summary>
        private static Storyboard _storyboard;

        /// <summary>
        /// Instantiate Slide Animator
        /// </summary>
        /// <param name="slideType">Type of sliding animation.</param>
        public SlideAnimator(SlideType slideType)
        {
            switch (slideType)
            {
                case SlideType.Up:
                    // XAML is parsed on each construction, so instances never share a storyboard
                    // object.
                    _storyboard = XamlReader.Load(Storyboards.SlideUpFadeInStoryboard) as Storyboard;
                    break;
                case SlideType.Down:
                    _storyboard = XamlReader.Load(Storyboards.SlideDownFadeOutStoryboard) as Storyboard;
                    break;
            }
            Storyboard = _storyboard;
        }

        /// <summary>
        /// Starts slide transition animation.
        /// </summary>
        /// <param name="completionAction"> A delegate to call when the storyboard gets completed.</param>
        public override void Begin(System.Action completionAction)
        {
            // PrepareElement always returns true. RootElement must be set before Begin; the
            // storyboard is stopped before it is retargeted.
            if (PrepareElement(RootElement))
            {
                Storyboard.Stop();
                SetTarget(RootElement);
            }

            base.Begin(completionAction);
        }

        private bool PrepareElement(UIElement element)
        {
            // Asks for a CompositeTransform on the element so the slide has a transform to
            // animate; the returned transform is not used.
            element.GetTransform<CompositeTransform>(TransformCreationMode.CreateOrAddAndIgnoreMatrix);
            return true;
        }

    }
}
