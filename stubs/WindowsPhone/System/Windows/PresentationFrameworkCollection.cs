// Stand-in for Silverlight's System.Windows.PresentationFrameworkCollection<T> (base of the element collections; the shared
// StandIn.Xaml.Core.ElementCollection<T>).
using StandIn.Xaml.Core;

namespace System.Windows
{
    public class PresentationFrameworkCollection<T> : ElementCollection<T>
    {
        public PresentationFrameworkCollection()
        {
        }

        private protected PresentationFrameworkCollection(bool itemsMode)
            : base(itemsMode)
        {
        }
    }
}
