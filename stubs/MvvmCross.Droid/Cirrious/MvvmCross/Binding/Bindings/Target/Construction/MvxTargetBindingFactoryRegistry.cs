// Stand-in for MvvmCross's target binding factory registry: custom factories by (target type, name), most derived type
// first; then the platform's built-in bindings; then a plain property of the target.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Cirrious.MvvmCross.Binding.Bindings.Target.Construction
{
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly List<(Type Type, string Name, IMvxTargetBindingFactory Factory)> _factories = new List<(Type, string, IMvxTargetBindingFactory)>();

        /// <summary>Built-in bindings of the platform (view events such as Click), tried before plain properties.</summary>
        public Func<object, string, IMvxTargetBinding> PlatformBindings { get; set; }

        public IEnumerable<MvxTypeAndNamePair> SupportedTypes
        {
            get { return _factories.Select(f => new MvxTypeAndNamePair(f.Type, f.Name)); }
        }

        public void RegisterFactory(IMvxTargetBindingFactory factory)
        {
            foreach (var pair in factory.SupportedTypes) _factories.Add((pair.Type, pair.Name, factory));
        }

        public IMvxTargetBinding CreateBinding(object target, string targetName)
        {
            if (target == null) return null;
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var match = _factories.FirstOrDefault(f => f.Type == type && string.Equals(f.Name, targetName, StringComparison.Ordinal));
                if (match.Factory != null) return match.Factory.CreateBinding(target, targetName);
            }
            foreach (var iface in target.GetType().GetInterfaces())
            {
                var match = _factories.FirstOrDefault(f => f.Type == iface && f.Name == targetName);
                if (match.Factory != null) return match.Factory.CreateBinding(target, targetName);
            }
            var platform = PlatformBindings?.Invoke(target, targetName);
            if (platform != null) return platform;
            var property = target.GetType().GetProperty(targetName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property != null) return new MvxPropertyInfoTargetBinding(target, property);
            return null;
        }
    }
}
