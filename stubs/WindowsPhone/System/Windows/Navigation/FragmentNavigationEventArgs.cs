// Stand-in for Silverlight's System.Windows.Navigation.FragmentNavigationEventArgs.
namespace System.Windows.Navigation
{
    public sealed class FragmentNavigationEventArgs : EventArgs
    {
        internal FragmentNavigationEventArgs(string fragment)
        {
            Fragment = fragment;
        }

        public string Fragment { get; }
    }
}
