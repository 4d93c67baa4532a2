// Stand-in for Cirrious.MvvmCross.Binding.Droid.Views.IMvxAdapter (MvvmCross).
using System.Collections;
using Android.Widget;

namespace Cirrious.MvvmCross.Binding.Droid.Views
{
    public interface IMvxAdapter : IListAdapter, ISpinnerAdapter
    {
        IEnumerable ItemsSource { get; set; }

        int ItemTemplateId { get; set; }

        int DropDownItemTemplateId { get; set; }

        object GetRawItem(int position);

        int GetPosition(object value);
    }
}
