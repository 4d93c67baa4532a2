// Stand-in for Cirrious.CrossCore.IoC.IMvxIoCProvider (MvvmCross): the service container behind Mvx.
using System;

namespace Cirrious.CrossCore.IoC
{
    public interface IMvxIoCProvider
    {
        bool CanResolve(Type type);
        bool TryResolve(Type type, out object resolved);
        object Resolve(Type type);
        object IoCConstruct(Type type);
        void RegisterType(Type serviceType, Type implementationType);
        void RegisterType(Type serviceType, Func<object> constructor);
        void RegisterSingleton(Type serviceType, object instance);
        void RegisterSingleton(Type serviceType, Func<object> constructor);
    }
}
