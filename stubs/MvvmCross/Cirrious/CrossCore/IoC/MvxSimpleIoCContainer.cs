// Stand-in for Cirrious.CrossCore.IoC.MvxSimpleIoCContainer (MvvmCross): a small working service container.
// A service type maps to a per-resolve type, a factory, a ready instance or a lazily built singleton; the last
// registration of a type wins. Construction injects the constructor with the most parameters, resolving each one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cirrious.CrossCore.Exceptions;

namespace Cirrious.CrossCore.IoC
{
    public class MvxSimpleIoCContainer : IMvxIoCProvider
    {
        private static MvxSimpleIoCContainer _instance;

        private readonly object _lock = new object();
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();

        [ThreadStatic]
        private static Stack<Type> _constructing;

        public static IMvxIoCProvider Instance
        {
            get { return _instance ?? Initialize(); }
        }

        /// <summary>
        /// The container Mvx uses: a new, empty one the first time, after that the existing one (as MvvmCross does; a
        /// service that calls it on its creation keeps the app's registrations).
        /// </summary>
        public static IMvxIoCProvider Initialize()
        {
            if (_instance != null) return _instance;
            _instance = new MvxSimpleIoCContainer();
            return _instance;
        }

        public bool CanResolve(Type type)
        {
            lock (_lock)
            {
                return _resolvers.ContainsKey(type);
            }
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Func<object> resolver;
            lock (_lock)
            {
                _resolvers.TryGetValue(type, out resolver);
            }

            resolved = resolver == null ? null : resolver();
            return resolver != null;
        }

        public object Resolve(Type type)
        {
            object resolved;
            if (!TryResolve(type, out resolved))
            {
                throw new MvxIoCResolveException("Failed to resolve type {0}", type.FullName);
            }

            return resolved;
        }

        public object IoCConstruct(Type type)
        {
            if (_constructing == null)
            {
                _constructing = new Stack<Type>();
            }

            if (_constructing.Contains(type))
            {
                throw new MvxIoCResolveException("Circular dependency while constructing {0}", type.FullName);
            }

            // A constructor taking plain values (TimeSpan, int...) the container cannot supply is used only when no
            // other constructor is there.
            ConstructorInfo constructor = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().All(p => !p.ParameterType.IsValueType || p.HasDefaultValue))
                .ThenByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (constructor == null)
            {
                throw new MvxIoCResolveException("No public constructor on {0}", type.FullName);
            }

            _constructing.Push(type);
            try
            {
                object[] arguments = constructor.GetParameters().Select(p => ArgumentFor(type, p)).ToArray();
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                throw new MvxIoCResolveException(e.InnerException, "Failed to construct {0}", type.FullName);
            }
            finally
            {
                _constructing.Pop();
            }
        }

        public void RegisterType(Type serviceType, Type implementationType)
        {
            Set(serviceType, () => IoCConstruct(implementationType));
        }

        public void RegisterType(Type serviceType, Func<object> constructor)
        {
            Set(serviceType, constructor);
        }

        public void RegisterSingleton(Type serviceType, object instance)
        {
            Set(serviceType, () => instance);
        }

        public void RegisterSingleton(Type serviceType, Func<object> constructor)
        {
            Lazy<object> lazy = new Lazy<object>(constructor);
            Set(serviceType, () => lazy.Value);
        }

        private object ArgumentFor(Type owner, ParameterInfo parameter)
        {
            object value;
            if (TryResolve(parameter.ParameterType, out value))
            {
                return value;
            }

            if (parameter.HasDefaultValue)
            {
                return parameter.DefaultValue;
            }

            throw new MvxIoCResolveException("Failed to resolve parameter {0} of type {1} when creating {2}", parameter.Name, parameter.ParameterType.FullName, owner.FullName);
        }

        private void Set(Type serviceType, Func<object> resolver)
        {
            lock (_lock)
            {
                _resolvers[serviceType] = resolver;
            }
        }
    }
}
