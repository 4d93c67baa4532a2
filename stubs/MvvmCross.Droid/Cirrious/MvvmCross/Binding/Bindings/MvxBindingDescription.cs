// Stand-in for Cirrious.MvvmCross.Binding.Bindings.MvxBindingDescription (MvvmCross): one target property bound to a
// source path (or a literal), with a converter and mode.
using Cirrious.CrossCore.Converters;

namespace Cirrious.MvvmCross.Binding.Bindings
{
    public class MvxBindingDescription
    {
        public string TargetName { get; set; }

        public string SourcePath { get; set; }

        public object Literal { get; set; }

        public bool HasLiteral { get; set; }

        public IMvxValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public object FallbackValue { get; set; }

        public MvxBindingMode Mode { get; set; }

        public override string ToString()
        {
            return TargetName + " " + (HasLiteral ? "'" + Literal + "'" : SourcePath);
        }
    }
}
