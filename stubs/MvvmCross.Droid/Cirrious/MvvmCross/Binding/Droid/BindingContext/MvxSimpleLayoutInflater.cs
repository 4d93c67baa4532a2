// Stand-in for MvvmCross's simple layout inflater holder.
using Android.Views;

namespace Cirrious.MvvmCross.Binding.Droid.BindingContext
{
    public class MvxSimpleLayoutInflater : IMvxLayoutInflater
    {
        public MvxSimpleLayoutInflater(LayoutInflater layoutInflater)
        {
            LayoutInflater = layoutInflater;
        }

        public LayoutInflater LayoutInflater { get; private set; }
    }
}
