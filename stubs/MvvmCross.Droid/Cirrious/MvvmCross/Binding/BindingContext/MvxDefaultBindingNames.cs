// Stand-in for MvvmCross's default binding name lookup: the property a binding without For() targets, by view type
// (the platform adds its view types).
using System;
using System.Collections.Generic;

namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public static class MvxDefaultBindingNames
    {
        private static readonly List<KeyValuePair<Type, string>> Names = new List<KeyValuePair<Type, string>>();

        public static void Register(Type type, string name)
        {
            Names.Insert(0, new KeyValuePair<Type, string>(type, name));
        }

        public static string For(object target)
        {
            var type = target.GetType();
            string best = null;
            int bestDepth = int.MaxValue;
            foreach (var pair in Names)
            {
                if (!pair.Key.IsAssignableFrom(type)) continue;
                int depth = 0;
                for (var t = type; t != null && t != pair.Key; t = t.BaseType) depth++;
                if (depth < bestDepth)
                {
                    bestDepth = depth;
                    best = pair.Value;
                }
            }
            return best ?? "Text";
        }
    }
}
