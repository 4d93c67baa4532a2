// Stand-in for Windows.UI.Xaml.Input.Pointer (Windows Runtime).
namespace Windows.UI.Xaml.Input
{
    public sealed class Pointer
    {
        internal Pointer(uint pointerId)
        {
            this.PointerId = pointerId;
        }

        public uint PointerId { get; private set; }

        public bool IsInContact
        {
            get { return true; }
        }
    }
}
