// Stand-in for Silverlight's System.Windows.Data.BindingBase.
namespace System.Windows.Data
{
    public abstract class BindingBase
    {
        public object FallbackValue { get; set; }

        public string StringFormat { get; set; }

        public object TargetNullValue { get; set; }
    }
}
