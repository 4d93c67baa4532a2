// Stand-in for Silverlight's System.Windows.Data.UpdateSourceTrigger.
namespace System.Windows.Data
{
    public enum UpdateSourceTrigger
    {
        Default = 0,
        PropertyChanged = 1,
        Explicit = 3,
    }
}
