// Stand-in support: walks binding and animation paths ("A.B[0].C") over CLR properties, indexers and dependency properties of a host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
namespace StandIn.Xaml.Core
{
    public sealed class PathWalker
    {
        private readonly XamlPlatform _platform;

        internal PathWalker(XamlPlatform platform)
        {
            _platform = platform;
        }

        public static List<string> Split(string path)
        {
            var result = new List<string>();
            if (string.IsNullOrWhiteSpace(path) || path.Trim() == ".") return result;
            int depth = 0;
            int paren = 0;
            int start = 0;
            path = path.Trim();
            for (int i = 0; i < path.Length; i++)
            {
                char c = path[i];
                if (c == '[') depth++;
                else if (c == ']') depth--;
                else if (c == '(') paren++;
                else if (c == ')') paren--;
                else if (c == '.' && depth == 0 && paren == 0)
                {
                    Add(result, path.Substring(start, i - start));
                    start = i + 1;
                }
                else if (c == '[' && depth == 1 && i > start && paren == 0)
                {
                }
            }
            Add(result, path.Substring(start));
            return result;
        }

        private static void Add(List<string> result, string segment)
        {
            segment = segment.Trim();
            if (segment.StartsWith("(") && segment.Contains(")"))
            {
                // "(Owner.Property)" attached form: the property name is what matters here.
                int close = segment.IndexOf(')');
                string inner = segment.Substring(1, close - 1);
                segment = inner.Substring(inner.LastIndexOf('.') + 1) + segment.Substring(close + 1);
            }
            if (segment.Length > 0) result.Add(segment);
        }

        public static string MemberName(string segment)
        {
            int bracket = segment.IndexOf('[');
            return bracket < 0 ? segment : segment.Substring(0, bracket);
        }

        private static string IndexPart(string segment)
        {
            int bracket = segment.IndexOf('[');
            if (bracket < 0) return null;
            int close = segment.LastIndexOf(']');
            return segment.Substring(bracket + 1, (close < 0 ? segment.Length : close) - bracket - 1).Trim();
        }

        public bool TryGet(object owner, string segment, out object value)
        {
            value = null;
            if (owner == null) return false;
            string name = MemberName(segment);
            object current = owner;
            if (name.Length > 0)
            {
                if (!TryGetMember(owner, name, out current)) return false;
            }
            string index = IndexPart(segment);
            if (index == null)
            {
                value = current;
                return true;
            }
            return TryIndex(current, index, out value);
        }

        private bool TryGetMember(object owner, string name, out object value)
        {
            value = null;
            if (owner is ObjectCore d)
            {
                var dp = PropertyCore.FindCore(owner.GetType(), name);
                if (dp != null)
                {
                    value = d.GetValueCore(dp);
                    return true;
                }
            }
            var property = FindProperty(owner.GetType(), name);
            if (property != null && property.GetGetMethod(true) != null)
            {
                value = property.GetValue(owner);
                return true;
            }
            if (owner is IDictionary dictionary && dictionary.Contains(name))
            {
                value = dictionary[name];
                return true;
            }
            return false;
        }

        private bool TryIndex(object collection, string index, out object value)
        {
            value = null;
            if (collection == null) return false;
            if (int.TryParse(index, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
            {
                if (collection is IList list)
                {
                    if (i < 0 || i >= list.Count) return false;
                    value = list[i];
                    return true;
                }
            }
            foreach (var indexer in collection.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 1))
            {
                var parameterType = indexer.GetIndexParameters()[0].ParameterType;
                try
                {
                    object key = parameterType == typeof(string) ? index : _platform.ConvertTo(index, parameterType);
                    value = indexer.GetValue(collection, new[] { key });
                    return true;
                }
                catch (Exception)
                {
                }
            }
            if (collection is IDictionary dictionary && dictionary.Contains(index))
            {
                value = dictionary[index];
                return true;
            }
            return false;
        }

        public PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | (_platform.PathsIncludeStatic ? BindingFlags.Static : 0);
                var property = t.GetProperties(flags)
                    .FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
                if (property != null) return property;
            }
            foreach (var iface in type.GetInterfaces())
            {
                var property = iface.GetProperty(name);
                if (property != null) return property;
            }
            return null;
        }

        public Type GetMemberType(object owner, string segment)
        {
            string index = IndexPart(segment);
            string name = MemberName(segment);
            if (index != null)
            {
                if (!TryGetMember(owner, name, out var collection) || collection == null) return null;
                var indexer = collection.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 1);
                return indexer?.PropertyType;
            }
            if (owner is ObjectCore)
            {
                var dp = PropertyCore.FindCore(owner.GetType(), name);
                if (dp != null) return dp.PropertyType;
            }
            return FindProperty(owner.GetType(), name)?.PropertyType;
        }

        public void SetMember(object owner, string segment, object value)
        {
            string index = IndexPart(segment);
            string name = MemberName(segment);
            if (index != null)
            {
                object collection = owner;
                if (name.Length > 0 && !TryGetMember(owner, name, out collection)) return;
                if (collection is IList list && int.TryParse(index, out int i))
                {
                    list[i] = value;
                    return;
                }
                var indexer = collection?.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 1 && p.CanWrite);
                indexer?.SetValue(collection, value, new object[] { _platform.ConvertTo(index, indexer.GetIndexParameters()[0].ParameterType) });
                return;
            }
            if (owner is ObjectCore d)
            {
                var dp = PropertyCore.FindCore(owner.GetType(), name);
                var clr = FindProperty(owner.GetType(), name);
                if (clr != null && clr.CanWrite)
                {
                    clr.SetValue(owner, value);
                    return;
                }
                if (dp != null)
                {
                    d.SetValueCore(dp, value);
                    return;
                }
            }
            var property = FindProperty(owner.GetType(), name);
            if (property != null && property.CanWrite && property.GetSetMethod(true) != null) property.SetValue(owner, value);
        }
    }
}
