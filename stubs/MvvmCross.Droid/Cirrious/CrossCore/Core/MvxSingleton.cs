// Stand-in for Cirrious.CrossCore.Core.MvxSingleton<T> (MvvmCross): the instance registered for T.
namespace Cirrious.CrossCore.Core
{
    public static class MvxSingleton<TInterface> where TInterface : class
    {
        public static TInterface Instance
        {
            get { return Mvx.Resolve<TInterface>(); }
        }
    }
}
