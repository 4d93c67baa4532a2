// Stand-in for Silverlight's System.Windows.Controls.CheckBox.
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
    public class CheckBox : ToggleButton
    {
    }
}
