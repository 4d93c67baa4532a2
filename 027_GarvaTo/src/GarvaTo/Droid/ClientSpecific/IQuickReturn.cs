/*
 * Internal contract with parameterless Hide and Show operations.
 */
using Android.Support.V4.App;

namespace GarvaTo.Droid.ClientSpecific
{
   internal interface IQuickReturn
   {
      void Hide();

      void Show();
   }
}
