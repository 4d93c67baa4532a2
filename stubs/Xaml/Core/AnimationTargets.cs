// Stand-in support: sets an animation's end value on "Opacity", "(UIElement.Visibility)" or "(X.Y).(Z)" style target paths.
using System;

namespace StandIn.Xaml.Core
{
    internal static class AnimationTargets
    {
        public static void Set(ObjectCore target, string path, object value)
        {
            var paths = target.Platform.Paths;
            var segments = PathWalker.Split(path);
            if (segments.Count == 0) return;
            object owner = target;
            for (int i = 0; i < segments.Count - 1 && owner != null; i++)
            {
                if (!paths.TryGet(owner, segments[i], out owner)) return;
            }
            if (owner == null) return;
            var type = paths.GetMemberType(owner, segments[segments.Count - 1]);
            try
            {
                paths.SetMember(owner, segments[segments.Count - 1], type != null ? target.Platform.ConvertTo(value, type) : value);
            }
            catch (Exception)
            {
                // Animations of properties this stand-in does not hold have nothing to show.
            }
        }
    }
}
