using System;
using System.Collections.Generic;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// The SDK's tilt effect settings: the element types that tilt when pressed. The list is the
    /// phone toolkit's own, so types the sign-in screens add (e.g. RichTextBox while a consent text is
    /// tappable) tilt like buttons and list items.
    /// </summary>
    internal static class TiltEffect
    {
        internal static List<Type> TiltableItems
        {
            get { return Microsoft.Phone.Controls.TiltEffect.TiltableItems; }
        }
    }
}
