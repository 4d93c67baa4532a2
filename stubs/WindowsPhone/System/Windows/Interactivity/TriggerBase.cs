// Stand-in for Expression Blend's System.Windows.Interactivity.TriggerBase (runs its actions when triggered).
using System.Windows.Markup;

namespace System.Windows.Interactivity
{
    [ContentProperty("Actions")]
    public abstract class TriggerBase : DependencyObject, IAttachedObject
    {
        public TriggerActionCollection Actions { get; } = new TriggerActionCollection();

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            Actions.Attach(dependencyObject);
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            Actions.Detach();
            AssociatedObject = null;
        }

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions) action.CallInvoke(parameter);
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
