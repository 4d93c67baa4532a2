// Stand-in for Expression Blend's System.Windows.Interactivity.Behavior.
namespace System.Windows.Interactivity
{
    public abstract class Behavior : DependencyObject, IAttachedObject
    {
        internal Behavior(Type associatedType)
        {
            AssociatedType = associatedType;
        }

        protected Type AssociatedType { get; }

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject != null && !AssociatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + dependencyObject.GetType().Name);
            }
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

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
