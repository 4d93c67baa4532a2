// Stand-in for Windows Phone's Microsoft.Phone.Controls.PhoneApplicationPage (application bar, orientation, back key, page state).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : Page
    {
        public static readonly DependencyProperty ApplicationBarProperty =
            DependencyProperty.Register("ApplicationBar", typeof(IApplicationBar), typeof(PhoneApplicationPage), null);

        public static readonly DependencyProperty SupportedOrientationsProperty =
            DependencyProperty.Register("SupportedOrientations", typeof(SupportedPageOrientation), typeof(PhoneApplicationPage), new PropertyMetadata(SupportedPageOrientation.Portrait));

        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(PageOrientation), typeof(PhoneApplicationPage), new PropertyMetadata(PageOrientation.PortraitUp));

        public PhoneApplicationPage()
        {
        }

        public IApplicationBar ApplicationBar
        {
            get => (IApplicationBar)GetValue(ApplicationBarProperty);
            set => SetValue(ApplicationBarProperty, value);
        }

        public SupportedPageOrientation SupportedOrientations
        {
            get => (SupportedPageOrientation)GetValue(SupportedOrientationsProperty);
            set => SetValue(SupportedOrientationsProperty, value);
        }

        public PageOrientation Orientation
        {
            get => (PageOrientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        /// <summary>Page state kept while the page is on the back stack.</summary>
        public IDictionary<string, object> State { get; } = new Dictionary<string, object>();

        public event EventHandler<CancelEventArgs> BackKeyPress;

        public event EventHandler<OrientationChangedEventArgs> OrientationChanged;

        protected virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }

        protected virtual void OnOrientationChanged(OrientationChangedEventArgs e)
        {
            OrientationChanged?.Invoke(this, e);
        }

        protected virtual void OnRemovedFromJournal(JournalEntryRemovedEventArgs e)
        {
        }

        internal void CallBackKeyPress(CancelEventArgs e)
        {
            BackKeyPress?.Invoke(this, e);
            OnBackKeyPress(e);
        }

        internal void CallRemovedFromJournal(JournalEntryRemovedEventArgs e) => OnRemovedFromJournal(e);
    }
}
