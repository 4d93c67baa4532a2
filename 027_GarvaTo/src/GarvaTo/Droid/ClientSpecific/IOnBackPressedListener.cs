namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// Back-Handled fragment class to be implemented by your eventually inherited fragments classes
    /// </summary>
    public interface IOnBackPressedListener
    {
        /// <summary>
        /// Implementation should stop the behavior of the next ```OnBackPressed()``` method and
        /// send back ```true``` (<see cref="http://developer.android.com/guide/topics/ui/menus.html">official android guide</see>).
        /// </summary>
        /// <returns>Returns true if the fragment will handle the back press</returns>
        bool OnBackPressed();
    }

}
