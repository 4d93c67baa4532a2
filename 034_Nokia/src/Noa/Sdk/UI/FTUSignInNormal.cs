using System.Windows;
using Nokia.Dormevo.Sdk.UI;

namespace Nokia.Noa.Sdk.UI
{
    /// <summary>
    /// The first-time-use sign-in screen: the sign-in screen offered when an application asks for an
    /// account for the first time. It is SignInNormal with "Later" offered in place of "Cancel", so
    /// the user can skip signing in.
    /// </summary>
    internal class FTUSignInNormal : SignInNormal
    {
        internal FTUSignInNormal(ContainerPage parent)
            : base(parent)
        {
            LaterButton.Visibility = Visibility.Visible;
            CancelButton.Visibility = Visibility.Collapsed;
            _parent = parent;
            LaterButton.Click += OnLaterButtonClick;
        }

        private readonly ContainerPage _parent;

        /// <summary>"Later" ends the sign-in for now: the engine reports it as cancelled and the UI closes.</summary>
        private void OnLaterButtonClick(object sender, RoutedEventArgs e)
        {
            Nokia.Noa.Sdk.Core.NoaEngine.Instance.CancelSignIn();
            _parent.Close();
        }
    }
}
