// Stand-in support: sets an animation's end value on "Opacity", "(UIElement.Visibility)" or "(X.Y).(Z)" style target paths.
using System;
using System.Windows;

namespace StandIn.WindowsPhone
{
    internal static class AnimationTargets
    {
        public static void Set(DependencyObject target, string path, object value)
        {
            var segments = PathWalker.Split(path);
            if (segments.Count == 0) return;
            object owner = target;
            for (int i = 0; i < segments.Count - 1 && owner != null; i++)
            {
                if (!PathWalker.TryGet(owner, segments[i], out owner)) return;
            }
            if (owner == null) return;
            var type = PathWalker.GetMemberType(owner, segments[segments.Count - 1]);
            try
            {
                PathWalker.SetMember(owner, segments[segments.Count - 1], type != null ? ValueConversion.ConvertTo(value, type) : value);
            }
            catch (Exception)
            {
                // Animations of properties this stand-in does not hold have nothing to show.
            }
        }
    }
}
