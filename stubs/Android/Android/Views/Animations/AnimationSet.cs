// Stand-in for android.view.animation.AnimationSet.
using System.Collections.Generic;

namespace Android.Views.Animations
{
    public class AnimationSet : Animation
    {
        private readonly List<Animation> _animations = new List<Animation>();

        public AnimationSet(bool shareInterpolator)
        {
        }

        public void AddAnimation(Animation a)
        {
            _animations.Add(a);
        }
    }
}
