using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Nokia.Media.MusicClient.UIControls.Transitions
{
    /// <summary>
    /// The turnstile page transition: a page turns in or out around its left edge, going forward or back.
    /// </summary>
    public class TurnstileAnimator : AnimatorHelperBase
    {
        public enum TurnstyleType
        {
            ForwardIn,
            ForwardOut,
            BackwardIn,
            BackwardOut
        }

        public TurnstileAnimator(TurnstyleType turnstyleType)
        {
            bool turnsIn = turnstyleType == TurnstyleType.ForwardIn || turnstyleType == TurnstyleType.BackwardIn;
            Storyboard = XamlReader.Load(turnsIn ? Storyboards.TurnstileInStoryboard : Storyboards.TurnstileOutStoryboard) as Storyboard;
        }

        public override void Begin(System.Action completionAction)
        {
            if (RootElement != null)
            {
                Storyboard.Stop();
                SetTarget(RootElement);
            }

            base.Begin(completionAction);
        }
    }
}
