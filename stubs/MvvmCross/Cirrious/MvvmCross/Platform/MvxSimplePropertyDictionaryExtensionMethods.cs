// Stand-in for Cirrious.MvvmCross.Platform.MvxSimplePropertyDictionaryExtensionMethods (MvvmCross): turns objects into
// string dictionaries (one entry per public readable property, or the dictionary itself) and back into objects and
// argument lists, parsing strings into simple types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Cirrious.CrossCore.Exceptions;

namespace Cirrious.MvvmCross.Platform
{
    public static class MvxSimplePropertyDictionaryExtensionMethods
    {
        public static IDictionary<string, string> ToSimplePropertyDictionary(this object input)
        {
            if (input == null)
            {
                return new Dictionary<string, string>();
            }

            IDictionary<string, string> strings = input as IDictionary<string, string>;
            if (strings != null)
            {
                return new Dictionary<string, string>(strings);
            }

            IDictionary<string, object> objects = input as IDictionary<string, object>;
            if (objects != null)
            {
                return objects.ToDictionary(p => p.Key, p => ToText(p.Value));
            }

            return input.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .ToDictionary(p => p.Name, p => ToText(p.GetValue(input)));
        }

        public static object Read(this IDictionary<string, string> data, Type type)
        {
            object result = Activator.CreateInstance(type);
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
            {
                string text;
                if (data != null && data.TryGetValue(property.Name, out text) && CanParse(property.PropertyType))
                {
                    property.SetValue(result, Parse(property.PropertyType, text));
                }
            }

            return result;
        }

        public static IEnumerable<object> CreateArgumentList(this IDictionary<string, string> data, IEnumerable<ParameterInfo> requiredParameters, string debugText)
        {
            List<object> arguments = new List<object>();
            foreach (ParameterInfo parameter in requiredParameters)
            {
                string text;
                if (data != null && data.TryGetValue(parameter.Name, out text))
                {
                    arguments.Add(Parse(parameter.ParameterType, text));
                }
                else if (parameter.HasDefaultValue)
                {
                    arguments.Add(parameter.DefaultValue);
                }
                else
                {
                    arguments.Add(parameter.ParameterType.IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null);
                }
            }

            return arguments;
        }

        public static bool CanParse(Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            return target == typeof(string) || target.IsPrimitive || target.IsEnum || target == typeof(decimal)
                || target == typeof(Guid) || target == typeof(DateTime) || target == typeof(TimeSpan);
        }

        public static object Parse(Type type, string text)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string))
            {
                return text;
            }

            if (text == null)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }

            if (target.IsEnum)
            {
                return Enum.Parse(target, text, true);
            }

            if (target == typeof(Guid))
            {
                return Guid.Parse(text);
            }

            if (target == typeof(TimeSpan))
            {
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            }

            if (target == typeof(DateTime))
            {
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }

            if (CanParse(target))
            {
                return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
            }

            throw new MvxException("Cannot read a {0} from the text '{1}'", type.Name, text);
        }

        private static string ToText(object value)
        {
            if (value == null)
            {
                return null;
            }

            IFormattable formattable = value as IFormattable;
            if (formattable != null && !(value is Enum))
            {
                return formattable.ToString(value is DateTime ? "o" : null, CultureInfo.InvariantCulture);
            }

            return value.ToString();
        }
    }
}
