/*
 * Query text listener that reports every text change and every submit as handled by returning
 * true.
 */
namespace GarvaTo.Droid.Listeners
{
    using Android.Support.V7.Widget;

    public class SoftKeyboardListener : Java.Lang.Object, SearchView.IOnQueryTextListener
    {
        public bool OnQueryTextChange(string newText)
        {
            return true;
        }

        public bool OnQueryTextSubmit(string query)
        {
            return true;
        }
    }
}
