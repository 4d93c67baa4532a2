/*
 * Supplies a SimpleCursorAdapter subclass that adds nothing beyond its base constructors. It also
 * supplies a view binder that fills the shortcut text view from the cursor column after the one
 * mapped to it.
 */
using Android.Content;
using Android.Database;
using Android.Support.V4.Widget;
using Android.Views;
using Java.Lang;
using Android.Widget;

namespace GarvaTo.Droid.Adapters
{
   public class SuggestionSimpleCursorAdapter : SimpleCursorAdapter
   {
      public SuggestionSimpleCursorAdapter(Context context, int layout, ICursor c, string[] from, int[] to) 
         : base(context, layout, c, from, to)
      {
      }

      public SuggestionSimpleCursorAdapter(Context context, int layout, ICursor c, string[] from, int[] to, int flags) 
         : base(context, layout, c, from, to, flags)
      {
      }
   }

   public class SuggestionCursorBinder : Object, SimpleCursorAdapter.IViewBinder
   {
      public bool SetViewValue(View view, ICursor cursor, int columnIndex)
      {
         // Returning true for every view tells SimpleCursorAdapter the binding is handled, so
         // views other than textShortcut receive no value at all.
         if (view.Id == Resource.Id.textShortcut)
            ((TextView)view).Text = cursor.GetString(columnIndex + 1);

         return true;
      }
   }
}
