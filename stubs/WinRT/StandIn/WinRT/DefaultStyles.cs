// Stand-in support: a control's default look: an implicit style keyed by its type in the application's resources, or its
// assembly's Themes/Generic.xaml when the build ships one.
using System;
using System.Collections.Generic;
using System.Reflection;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace StandIn.WinRT
{
    internal static class DefaultStyles
    {
        private static readonly Dictionary<Assembly, ResourceDictionary> Generic = new Dictionary<Assembly, ResourceDictionary>();

        public static void Apply(Control control, object key)
        {
            var type = key as Type ?? control.GetType();
            var style = Find(type);
            if (style == null) return;
            foreach (var setter in style.AllSetters())
            {
                var dp = setter.ResolveProperty(control.GetType());
                if (dp == null || control.HasLocalValue(dp)) continue;
                try
                {
                    control.SetStyled(dp, setter.ValueFor(dp));
                }
                catch (Exception)
                {
                }
            }
        }

        private static Style Find(Type type)
        {
            var app = Application.Current;
            if (app != null && app.Resources.TryGetLocal(type, out var implicitStyle) && implicitStyle is Style s1) return s1;
            var generic = GenericOf(type.Assembly);
            if (generic != null)
            {
                if (generic.TryGetLocal(type, out var fromGeneric) && fromGeneric is Style s2) return s2;
                foreach (var value in generic.Values)
                {
                    if (value is Style s3 && s3.TargetType == type) return s3;
                }
            }
            return null;
        }

        private static ResourceDictionary GenericOf(Assembly assembly)
        {
            lock (Generic)
            {
                if (Generic.TryGetValue(assembly, out var found)) return found;
                ResourceDictionary dictionary = null;
                var uri = new Uri("/" + assembly.GetName().Name + ";component/Themes/Generic.xaml", UriKind.Relative);
                if (ResourceLocator.Exists(uri))
                {
                    dictionary = new ResourceDictionary();
                    XamlLoader.LoadInto(dictionary, uri);
                }
                Generic[assembly] = dictionary;
                return dictionary;
            }
        }
    }
}
