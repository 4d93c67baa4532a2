/*
 * Describes a data-bound RecyclerView adapter. It has an items source with positional access,
 * layout ids for items and an optional footer, click and long-click commands, and a binding
 * context that is used when views for holders are inflated.
 */
using System.Collections;
using Android.Support.V7.Widget;
using Cirrious.MvvmCross.Binding.Attributes;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Android.Views;
using System.Windows.Input;

namespace Cirrious.MvvmCross.Droid.Support.RecyclerView
{
   public interface IMvxRecyclerAdapter
   {
      /// <summary>
      /// MvvmCross sets this property to null when the adapter's bindings are cleared.
      /// </summary>
      [MvxSetToNullAfterBinding]
      IEnumerable ItemsSource { get; set; }

      int ItemCount { get; }

      object GetItem(int position);

      int ItemTemplateId { get; set; }

      int FooterItemTemplateId { get; set; }

      bool Visibility { get; set; }

      bool ShowFooter { get; set; }

      ICommand ItemClick { get; set; }

      ICommand ItemLongClick { get; set; }

      IMvxAndroidBindingContext BindingContext { get; }

      View InflateViewForHolder(global::Android.Views.ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext);
   }
}
