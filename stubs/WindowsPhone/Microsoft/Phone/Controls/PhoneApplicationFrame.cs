// Stand-in for Windows Phone's Microsoft.Phone.Controls.PhoneApplicationFrame (the app's root frame; the first one made is the one the
// host navigates).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : Frame
    {
        public PhoneApplicationFrame()
        {
            StandIn.WindowsPhone.PhoneHost.RegisterFrame(this);
        }

        public IEnumerable<JournalEntry> BackStack => BackStackInternal;

        public PageOrientation Orientation { get; internal set; } = PageOrientation.PortraitUp;

        public event EventHandler<CancelEventArgs> BackKeyPress;

        public event EventHandler<ObscuredEventArgs> Obscured;

        public event EventHandler Unobscured;

        public event EventHandler<OrientationChangedEventArgs> OrientationChanged;

        public event EventHandler<JournalEntryRemovedEventArgs> JournalEntryRemoved
        {
            add => JournalEntryRemovedInternal += value;
            remove => JournalEntryRemovedInternal -= value;
        }

        public JournalEntry RemoveBackEntry() => RemoveBackEntryInternal();

        /// <summary>The hardware back key: the page, then the frame, may cancel; otherwise the frame goes back. Returns false when
        /// there is nothing to go back to (the phone then closes the app).</summary>
        internal bool PressBack()
        {
            var args = new CancelEventArgs();
            (Content as PhoneApplicationPage)?.CallBackKeyPress(args);
            if (!args.Cancel) BackKeyPress?.Invoke(this, args);
            if (args.Cancel) return true;
            if (!CanGoBack) return false;
            GoBack();
            return true;
        }

        internal void RaiseObscured(bool locked) => Obscured?.Invoke(this, new ObscuredEventArgs { IsLocked = locked });

        internal void RaiseUnobscured() => Unobscured?.Invoke(this, EventArgs.Empty);
    }
}
