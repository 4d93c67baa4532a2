// Stand-in support: the texts a view subtree shows (for toasts made from views and the launcher's list items).
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;

namespace StandIn.Android
{
    public static class ViewText
    {
        public static string Collect(View view)
        {
            var parts = new List<string>();
            Gather(view, parts);
            return string.Join(" | ", parts.Where(p => !string.IsNullOrWhiteSpace(p)));
        }

        private static void Gather(View view, List<string> parts)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return;
            var own = OwnText(view);
            if (own != null) parts.Add(own);
            if (view is global::Android.Views.ViewGroup group)
            {
                foreach (var child in group.Children) Gather(child, parts);
            }
        }

        /// <summary>What one view shows of itself: its text, checked state, progress or picture.</summary>
        public static string OwnText(View view)
        {
            switch (view)
            {
                case CompoundButton compound:
                    return (compound.Checked ? "[x] " : "[ ] ") + compound.Text;
                case TextView text:
                    return string.IsNullOrEmpty(text.Text) ? (text.Hint != null ? "(" + text.Hint + ")" : null) : text.Text.Replace("\n", " ");
                case SeekBar seek:
                    return "seek " + seek.Progress + "/" + seek.Max;
                case ProgressBar progress:
                    return progress.Indeterminate ? null : "progress " + progress.Progress + "/" + progress.Max;
                case IDescribedView described:
                    return described.Describe();
                default:
                    return null;
            }
        }
    }
}
