// Stand-in for Expression Blend's System.Windows.Interactivity.AttachableCollection<T> (items attach to the collection's owner).
namespace System.Windows.Interactivity
{
    public abstract class AttachableCollection<T> : PresentationFrameworkCollection<T>, IAttachedObject where T : DependencyObject, IAttachedObject
    {
        internal AttachableCollection()
        {
            ItemAdded += item =>
            {
                if (AssociatedObject != null) item?.Attach(AssociatedObject);
            };
            ItemRemoved += item => item?.Detach();
        }

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            foreach (var item in this) item.Attach(dependencyObject);
        }

        public void Detach()
        {
            foreach (var item in this) item.Detach();
            AssociatedObject = null;
        }
    }
}
