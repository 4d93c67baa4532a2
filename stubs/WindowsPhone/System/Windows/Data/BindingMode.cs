// Stand-in for Silverlight's System.Windows.Data.BindingMode.
namespace System.Windows.Data
{
    public enum BindingMode
    {
        OneWay = 1,
        OneTime = 2,
        TwoWay = 3,
    }
}
