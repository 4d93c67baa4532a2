// Stand-in for Windows.UI.Xaml.VisualStateManager (Windows Runtime): GoToState records the control's state and applies the state's
// storyboard end values (no transitions are animated): the shared StandIn.Xaml.Core.VisualStates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Windows.UI.Xaml.Controls;

namespace Windows.UI.Xaml
{
    public class VisualStateManager : DependencyObject
    {
        public static readonly DependencyProperty VisualStateGroupsProperty =
            DependencyProperty.RegisterAttached("VisualStateGroups", typeof(IList), typeof(VisualStateManager), null);

        public static readonly DependencyProperty CustomVisualStateManagerProperty =
            DependencyProperty.RegisterAttached("CustomVisualStateManager", typeof(VisualStateManager), typeof(VisualStateManager), null);

        public static IList GetVisualStateGroups(FrameworkElement obj)
        {
            var groups = (IList)obj.GetValue(VisualStateGroupsProperty);
            if (groups == null)
            {
                groups = new List<VisualStateGroup>();
                obj.SetValue(VisualStateGroupsProperty, groups);
            }
            return groups;
        }

        public static VisualStateManager GetCustomVisualStateManager(FrameworkElement obj) => (VisualStateManager)obj.GetValue(CustomVisualStateManagerProperty);

        public static void SetCustomVisualStateManager(FrameworkElement obj, VisualStateManager value) => obj.SetValue(CustomVisualStateManagerProperty, value);

        /// <summary>The states a control was last put in (one per group it named), for `show`.</summary>
        public static IReadOnlyList<string> GetRecordedStates(Control control) => StandIn.Xaml.Core.VisualStates.Recorded(control);

        public static bool GoToState(Control control, string stateName, bool useTransitions)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));
            var root = control.TemplateRoot as FrameworkElement ?? (control as UserControl)?.Content as FrameworkElement;
            return StandIn.Xaml.Core.VisualStates.GoToState(control, root, root != null ? GetVisualStateGroups(root) : null, stateName);
        }

        protected virtual bool GoToStateCore(Control control, FrameworkElement templateRoot, string stateName, VisualStateGroup group, VisualState state, bool useTransitions)
        {
            return GoToState(control, stateName, useTransitions);
        }
    }
}
