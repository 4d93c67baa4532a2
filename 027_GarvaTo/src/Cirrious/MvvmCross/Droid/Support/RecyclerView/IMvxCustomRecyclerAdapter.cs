/*
 * Extends the recycler adapter contract with commands for context, numbered and error item
 * actions, a predicate for showing a kebab action, a menu visibility event, and a reset of the
 * last clicked item.
 */
using System;
using System.Windows.Input;

namespace Cirrious.MvvmCross.Droid.Support.RecyclerView
{
   public interface IMvxCustomRecyclerAdapter : IMvxRecyclerAdapter
   {
      ICommand ItemContextCommand { get; set; }

      ICommand FirstItemCommand { get; set; }

      ICommand SecondItemCommand { get; set; }

      ICommand ThirdItemCommand { get; set; }

      ICommand FourthItemCommand { get; set; }

      ICommand ErrorItemCommand { get; set; }

      Func<bool> ShowKebabAction { get; set; }

      event EventHandler<bool> OnAdditionalMenuVisibilityChange;

      void ResetLastClickedItem();
   }
}
