using System.Windows;
using System.Windows.Media;

namespace Nokia.Media.MusicClient.UIControls.Transitions
{
    public static class TransformExtensions
    {
        /// <summary>
        /// The element's render transform of the given kind: the one it has, one inside its transform group, or
        /// (as the mode allows) a new one set on the element or added to its group.
        /// </summary>
        public static T GetTransform<T>(this UIElement element, TransformCreationMode mode) where T : Transform, new()
        {
            var current = element.RenderTransform;
            var found = current as T;
            if (found != null)
            {
                return found;
            }

            var group = current as TransformGroup;
            if (group != null)
            {
                foreach (var child in group.Children)
                {
                    found = child as T;
                    if (found != null)
                    {
                        return found;
                    }
                }

                if ((mode & TransformCreationMode.AddToGroup) != 0)
                {
                    var added = new T();
                    group.Children.Add(added);
                    return added;
                }

                return null;
            }

            if ((mode & TransformCreationMode.Create) == 0)
            {
                return null;
            }

            bool replaceable = current == null || (current is MatrixTransform && (mode & TransformCreationMode.IgnoreIdentityMatrix) != 0);
            var created = new T();
            if (replaceable)
            {
                element.RenderTransform = created;
                return created;
            }

            if ((mode & TransformCreationMode.CombineIntoGroup) != 0)
            {
                var newGroup = new TransformGroup();
                newGroup.Children.Add(current);
                newGroup.Children.Add(created);
                element.RenderTransform = newGroup;
                return created;
            }

            return null;
        }
    }
}
