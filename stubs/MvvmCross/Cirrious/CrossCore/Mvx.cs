// Stand-in for Cirrious.CrossCore.Mvx (MvvmCross): the static face of the service container.
using System;
using Cirrious.CrossCore.IoC;

namespace Cirrious.CrossCore
{
    public static class Mvx
    {
        private static IMvxIoCProvider Provider
        {
            get { return MvxSimpleIoCContainer.Instance; }
        }

        public static bool CanResolve<TService>() where TService : class
        {
            return Provider.CanResolve(typeof(TService));
        }

        public static bool CanResolve(Type serviceType)
        {
            return Provider.CanResolve(serviceType);
        }

        public static TService Resolve<TService>() where TService : class
        {
            return (TService)Provider.Resolve(typeof(TService));
        }

        public static object Resolve(Type serviceType)
        {
            return Provider.Resolve(serviceType);
        }

        public static bool TryResolve<TService>(out TService service) where TService : class
        {
            object resolved;
            bool found = Provider.TryResolve(typeof(TService), out resolved);
            service = resolved as TService;
            return found;
        }

        public static TType IocConstruct<TType>() where TType : class
        {
            return (TType)Provider.IoCConstruct(typeof(TType));
        }

        public static object IocConstruct(Type type)
        {
            return Provider.IoCConstruct(type);
        }

        public static void RegisterSingleton<TInterface>(TInterface service) where TInterface : class
        {
            Provider.RegisterSingleton(typeof(TInterface), service);
        }

        public static void RegisterSingleton<TInterface>(Func<TInterface> serviceConstructor) where TInterface : class
        {
            Provider.RegisterSingleton(typeof(TInterface), () => serviceConstructor());
        }

        public static void RegisterSingleton(Type serviceType, object service)
        {
            Provider.RegisterSingleton(serviceType, service);
        }

        public static void RegisterSingleton(Type serviceType, Func<object> serviceConstructor)
        {
            Provider.RegisterSingleton(serviceType, serviceConstructor);
        }

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>()
            where TInterface : class
            where TType : class, TInterface
        {
            Provider.RegisterSingleton(typeof(TInterface), () => Provider.IoCConstruct(typeof(TType)));
        }

        public static void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class
        {
            Provider.RegisterSingleton(typeof(TInterface), () => constructor());
        }

        public static void RegisterType<TFrom, TTo>()
            where TFrom : class
            where TTo : class, TFrom
        {
            Provider.RegisterType(typeof(TFrom), typeof(TTo));
        }

        public static void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
        {
            Provider.RegisterType(typeof(TInterface), () => constructor());
        }

        public static void RegisterType(Type serviceType, Type implementationType)
        {
            Provider.RegisterType(serviceType, implementationType);
        }
    }
}
