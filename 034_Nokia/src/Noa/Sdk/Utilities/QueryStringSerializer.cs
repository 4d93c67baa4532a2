using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// Form ("a=1&amp;b=2") bodies of the OAuth 2.0 requests and answers: a request object is written
    /// as its properties in declaration order (their values are already URL-encoded by the object);
    /// an answer is read into the settable properties of the same names (values kept as sent).
    /// </summary>
    internal static class QueryStringSerializer
    {
        private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static string WriteAsQueryString(this object request)
        {
            var text = new StringBuilder();
            foreach (var property in request.GetType().GetProperties(Instance).Where(p => p.GetIndexParameters().Length == 0 && p.GetGetMethod(true) != null).OrderBy(p => p.MetadataToken))
            {
                object value;
                try
                {
                    value = property.GetValue(request, null);
                }
                catch (TargetInvocationException ex)
                {
                    throw ex.InnerException ?? ex;
                }
                if (value == null)
                {
                    continue;
                }
                if (text.Length > 0)
                {
                    text.Append('&');
                }
                text.Append(property.Name).Append('=').Append(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            return text.ToString();
        }

        internal static T ReadFromQueryString<T>(this string response) where T : new()
        {
            var result = new T();
            if (string.IsNullOrEmpty(response))
            {
                return result;
            }
            foreach (string pair in response.Trim().Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                var property = typeof(T).GetProperty(name, Instance);
                if (property != null && property.GetSetMethod(true) != null && property.PropertyType == typeof(string))
                {
                    property.SetValue(result, value, null);
                }
            }
            return result;
        }
    }
}
