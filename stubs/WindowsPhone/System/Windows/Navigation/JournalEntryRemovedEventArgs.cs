// Stand-in for Windows Phone's System.Windows.Navigation.JournalEntryRemovedEventArgs.
namespace System.Windows.Navigation
{
    public sealed class JournalEntryRemovedEventArgs : EventArgs
    {
        internal JournalEntryRemovedEventArgs(JournalEntry entry)
        {
            Entry = entry;
        }

        public JournalEntry Entry { get; }
    }
}
