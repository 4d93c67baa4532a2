// Stand-in for Cirrious.CrossCore.IoC.MvxTypeExtensions (MvvmCross): registers types under their interfaces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cirrious.CrossCore.IoC
{
    public static class MvxTypeExtensions
    {
        /// <summary>Pairs each type with every interface it implements.</summary>
        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
        {
            return types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));
        }

        /// <summary>
        /// Registers one lazily built instance of each implementation type under all its service types, so every
        /// interface resolves to the same object.
        /// </summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (ServiceTypeAndImplementationTypePair pair in pairs)
            {
                Type implementation = pair.ImplementationType;
                Lazy<object> instance = new Lazy<object>(() => Mvx.IocConstruct(implementation));
                foreach (Type serviceType in pair.ServiceTypes)
                {
                    Mvx.RegisterSingleton(serviceType, () => instance.Value);
                }
            }
        }
    }
}
