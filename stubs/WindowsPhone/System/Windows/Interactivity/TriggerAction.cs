// Stand-in for Expression Blend's System.Windows.Interactivity.TriggerAction.
namespace System.Windows.Interactivity
{
    public abstract class TriggerAction : DependencyObject, IAttachedObject
    {
        internal TriggerAction(Type associatedType)
        {
            AssociatedType = associatedType;
        }

        protected Type AssociatedType { get; }

        public DependencyObject AssociatedObject { get; private set; }

        public bool IsEnabled { get; set; } = true;

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            if (dependencyObject is FrameworkElement element) element.AddInheritanceChild(this);
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            (AssociatedObject as FrameworkElement)?.RemoveInheritanceChild(this);
            AssociatedObject = null;
        }

        internal void CallInvoke(object parameter)
        {
            if (IsEnabled) Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
