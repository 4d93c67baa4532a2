// Stand-in for Cirrious.CrossCore.Platform.IMvxJsonConverter (MvvmCross).
namespace Cirrious.CrossCore.Platform
{
    public interface IMvxJsonConverter : IMvxTextSerializer
    {
    }
}
