// Stand-in support: a control's default look: an implicit style keyed by its type in the application's resources, or its
// assembly's Themes/Generic.xaml when the build ships one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace StandIn.Xaml.Core
{
    internal sealed class DefaultStyles
    {
        private readonly Dictionary<Assembly, IResourceScope> _generic = new Dictionary<Assembly, IResourceScope>();
        private readonly XamlPlatform _platform;

        public DefaultStyles(XamlPlatform platform)
        {
            _platform = platform;
        }

        public void Apply(ObjectCore control, object key)
        {
            var type = key as Type ?? control.GetType();
            var style = Find(type);
            if (style == null) return;
            foreach (var setter in style.StyleSetters)
            {
                var dp = setter.ResolveProperty(control.GetType());
                if (dp == null || control.HasLocalValueCore(dp)) continue;
                try
                {
                    control.SetStyledCore(dp, setter.ValueFor(dp));
                }
                catch (Exception)
                {
                }
            }
        }

        private IXamlStyle Find(Type type)
        {
            var app = _platform.CurrentApplication;
            if (app != null && app.TryGetLocalResource(type, out var implicitStyle) && implicitStyle is IXamlStyle s1) return s1;
            var generic = GenericOf(type.Assembly);
            if (generic != null)
            {
                if (generic.TryGetLocalResource(type, out var fromGeneric) && fromGeneric is IXamlStyle s2) return s2;
                foreach (var value in ((IDictionary)generic).Values)
                {
                    if (value is IXamlStyle s3 && s3.TargetType == type) return s3;
                }
            }
            return null;
        }

        private IResourceScope GenericOf(Assembly assembly)
        {
            lock (_generic)
            {
                if (_generic.TryGetValue(assembly, out var found)) return found;
                IResourceScope dictionary = null;
                var uri = new Uri("/" + assembly.GetName().Name + ";component/Themes/Generic.xaml", UriKind.Relative);
                if (_platform.ResourceExists(uri))
                {
                    dictionary = _platform.LoadResourceDictionary(uri);
                }
                _generic[assembly] = dictionary;
                return dictionary;
            }
        }
    }
}
