// Stand-in for Cirrious.MvvmCross.Binding.Attributes.MvxSetToNullAfterBindingAttribute (MvvmCross).
using System;

namespace Cirrious.MvvmCross.Binding.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class MvxSetToNullAfterBindingAttribute : Attribute
    {
    }
}
