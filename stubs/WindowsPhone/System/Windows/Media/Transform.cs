// Stand-in for Silverlight's System.Windows.Media.Transform.
namespace System.Windows.Media
{
    public abstract class Transform : GeneralTransform
    {
    }
}
