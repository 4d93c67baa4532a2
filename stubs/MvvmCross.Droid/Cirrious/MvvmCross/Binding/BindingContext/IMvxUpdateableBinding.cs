// Stand-in for Cirrious.MvvmCross.Binding.Bindings.IMvxUpdateableBinding (MvvmCross): a binding whose data context can change.
using System;

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { get; set; }
    }
}
