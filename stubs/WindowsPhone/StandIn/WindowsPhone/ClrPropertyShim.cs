// Stand-in support: lets a {Binding} target a plain CLR property of a dependency object (through a hidden dependency property
// whose changes are written to the CLR property).
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace StandIn.WindowsPhone
{
    internal static class ClrPropertyShim
    {
        private static readonly Dictionary<PropertyInfo, DependencyProperty> Shims = new Dictionary<PropertyInfo, DependencyProperty>();

        public static DependencyProperty For(PropertyInfo property)
        {
            if (!property.CanWrite || property.GetSetMethod(true) == null) return null;
            lock (Shims)
            {
                if (Shims.TryGetValue(property, out var dp)) return dp;
                dp = DependencyProperty.Register("__clr_" + property.DeclaringType.Name + "_" + property.Name, property.PropertyType, typeof(ClrPropertyShimOwner),
                    new PropertyMetadata(null, (d, e) => property.SetValue(d, e.NewValue)));
                Shims[property] = dp;
                return dp;
            }
        }

        private sealed class ClrPropertyShimOwner
        {
        }
    }
}
