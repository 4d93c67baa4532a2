// Stand-in for Silverlight's System.Windows.Navigation.JournalEntry (a back-stack entry; keeps its page as the phone does).
namespace System.Windows.Navigation
{
    public sealed class JournalEntry : DependencyObject
    {
        internal JournalEntry(Uri source, object content)
        {
            Source = source;
            Content = content;
        }

        public Uri Source { get; set; }

        internal object Content { get; }
    }
}
