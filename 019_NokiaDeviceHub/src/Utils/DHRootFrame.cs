/*
 * Wraps a PhoneApplicationFrame behind IRootFrame: the constructor subscribes to the frame's
 * Navigating and Navigated events and re-raises them to this wrapper's subscribers, and back-stack
 * removal hands back journal entries through a small adapter. Navigated arguments are converted
 * into DHNavigationEventArgs around a private adapter, while Navigating arguments pass through
 * unchanged.
 */
using Microsoft.Phone.Controls;
using Nokia.DeviceHub.Models;
using System;
using System.Windows.Navigation;

namespace Nokia.DeviceHub.Utils
{
    public class DHRootFrame : IRootFrame
    {
        private PhoneApplicationFrame root;

        public DHRootFrame(PhoneApplicationFrame root)
        {
            this.root = root;
            // Subscribing in the constructor means events flow as soon as the wrapper exists;
            // handlers added to this wrapper later only see navigations after they attach.
            this.root.Navigated += RootNavigated;
            this.root.Navigating += RootNavigating;
        }

        public event DHNavigatedEventHandler Navigated;

        public event NavigatingCancelEventHandler Navigating;

        public IJournalEntry RemoveBackEntry()
        {
            // When the frame returns null, null is returned rather than an adapter around it.
            JournalEntry removedEntry = root.RemoveBackEntry();
            if(removedEntry != null)
            {
                return new DHJournalEntry(removedEntry);
            }
            return null;
        }

        private void RootNavigating(object sender, NavigatingCancelEventArgs e)
        {
            if (this.Navigating!=null)
            {
                // The same event args object is forwarded, so a subscriber that sets Cancel acts
                // on the frame's pending navigation.
                this.Navigating(sender, e);
            }
        }

        private void RootNavigated(object sender, NavigationEventArgs e)
        {
            if (this.Navigated != null)
            {
                Navigated(sender, new DHNavigationEventArgs(new DHImplNavigationEventArgs(e)));
            }
        }

        /// <summary>
        /// Read-only view of NavigationEventArgs for the INavigationEventArgs interface; every
        /// property reads straight from the wrapped args.
        /// </summary>
        private class DHImplNavigationEventArgs : INavigationEventArgs
        {
            private NavigationEventArgs args;
            public DHImplNavigationEventArgs(NavigationEventArgs e)
            {
                this.args = e;
            }

            public object Content
            {
                get
                {
                    return this.args.Content;
                }
            }

            public bool IsNavigationInitiator
            {
                get
                {
                    return this.args.IsNavigationInitiator;
                }
            }

            public NavigationMode NavigationMode
            {
                get
                {
                    return this.args.NavigationMode;
                }
            }

            public Uri Uri
            {
                get
                {
                    return this.args.Uri;
                }
            }
        }

        private class DHJournalEntry : IJournalEntry
        {
            private JournalEntry journalEntry;
            public DHJournalEntry(JournalEntry journal)
            {
                this.journalEntry = journal;                
            }

            public Uri Source
            {
                get 
                 {
                    return this.journalEntry.Source;
                }
            }
        }
    }
}
