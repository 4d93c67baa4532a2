// Stand-in for Cirrious.CrossCore.Converters.MvxBindingConstant (MvvmCross): markers a converter returns.
namespace Cirrious.CrossCore.Converters
{
    public sealed class MvxBindingConstant
    {
        public static readonly MvxBindingConstant DoNothing = new MvxBindingConstant("DoNothing");
        public static readonly MvxBindingConstant UnsetValue = new MvxBindingConstant("UnsetValue");

        private readonly string _name;

        private MvxBindingConstant(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return "Binding:" + _name;
        }
    }
}
