// Stand-in for Cirrious.CrossCore.IoC.MvxTypeExtensions.ServiceTypeAndImplementationTypePair (MvvmCross): an
// implementation type and the service types it is registered as.
using System;
using System.Collections.Generic;

namespace Cirrious.CrossCore.IoC
{
    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; private set; }

        public Type ImplementationType { get; private set; }
    }
}
