// Stand-in for Windows.UI.Xaml.PresentationFrameworkCollection (Windows Runtime)<T> (base of the element collections; the shared
// StandIn.Xaml.Core.ElementCollection<T>).
using StandIn.Xaml.Core;

namespace Windows.UI.Xaml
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
