// Stand-in support: what both hosts' Storyboard do instead of animating: Begin sets each animation's end value on its target at
// once and reports completion on the UI queue (never for a storyboard that repeats forever); Stop and SkipToFill; the clock state.
using System;

namespace StandIn.Xaml.Core
{
    public sealed class StoryboardClock
    {
        /// <summary>The hosts' ClockState values.</summary>
        public const int Active = 0;
        public const int Filling = 1;
        public const int Stopped = 2;

        private readonly ObjectCore _owner;
        private readonly ITimelineCore _board;
        private int _run;

        public StoryboardClock(ObjectCore storyboard)
        {
            _owner = storyboard;
            _board = (ITimelineCore)storyboard;
        }

        public int State { get; private set; } = Stopped;

        /// <param name="forever">The storyboard repeats forever (it never completes).</param>
        /// <param name="completed">Raises the storyboard's Completed.</param>
        public void Begin(bool forever, Action completed)
        {
            State = Active;
            int run = ++_run;
            foreach (var child in _board.ChildrenCore) Apply(_board, child);
            if (forever) return;
            _owner.Platform.Post(() =>
            {
                if (run != _run || State != Active) return;
                State = Filling;
                completed();
            });
        }

        public void Stop()
        {
            _run++;
            State = Stopped;
        }

        public void SkipToFill()
        {
            foreach (var child in _board.ChildrenCore) Apply(_board, child);
            State = Filling;
        }

        private static void Apply(ITimelineCore board, ITimelineCore child)
        {
            if (child.ChildrenCore is var grandChildren && grandChildren != null)
            {
                child.NameScopeOwnerCore ??= board.NameScopeOwnerCore;
                foreach (var grandChild in grandChildren) Apply(child, grandChild);
                return;
            }
            if (!child.TryGetEndValueCore(out var value)) return;
            var target = child.TargetCore ?? board.TargetCore;
            string name = child.TargetNameCore ?? board.TargetNameCore;
            if (target == null && name != null) target = (child.NameScopeOwnerCore ?? board.NameScopeOwnerCore)?.FindNameInScopesCore(name) as ObjectCore;
            var path = child.HasTargetProperty ? child.TargetPathCore : board.HasTargetProperty ? board.TargetPathCore : null;
            if (target == null || !(child.HasTargetProperty || board.HasTargetProperty)) return;
            AnimationTargets.Set(target, path, value);
        }
    }
}
