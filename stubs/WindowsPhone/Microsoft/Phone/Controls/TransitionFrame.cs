// Stand-in for the phone toolkit's Microsoft.Phone.Controls.TransitionFrame (a frame whose page transitions are not animated).
namespace Microsoft.Phone.Controls
{
    public class TransitionFrame : PhoneApplicationFrame
    {
    }
}
