// Stand-in for Cirrious.MvvmCross.Binding.Bindings.Target.Construction.MvxTypeAndNamePair (MvvmCross).
using System;

namespace Cirrious.MvvmCross.Binding.Bindings.Target.Construction
{
    public class MvxTypeAndNamePair
    {
        public MvxTypeAndNamePair(Type type, string name)
        {
            Type = type;
            Name = name;
        }

        public Type Type { get; private set; }

        public string Name { get; private set; }
    }
}
