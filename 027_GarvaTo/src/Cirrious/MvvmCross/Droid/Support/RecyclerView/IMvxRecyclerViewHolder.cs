/*
 * Binding-context owner for one RecyclerView row, with a data context and notifications for window
 * attach and detach.
 */
using Android.Support.V7.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;

namespace Cirrious.MvvmCross.Droid.Support.RecyclerView
{
   public interface IMvxRecyclerViewHolder : IMvxBindingContextOwner
   {
      object DataContext { get; set; }

      void OnAttachedToWindow();

      void OnDetachedFromWindow();
   }
}
