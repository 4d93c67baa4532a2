namespace Nokia.Music.Client.Droid.ClientSpecific
{
    /// <summary>
    /// Used to allow the consumer to override the back key.
    /// </summary>
    public interface IOnBackPressedListener
    {
        /// <summary>
        /// Raised when the back key is pressed.
        /// </summary>
        /// <returns>True is the back key has been handled. False otherwise.</returns>
        bool OnBackPressed();
    }
}
