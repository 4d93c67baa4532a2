// Stand-in support: the Windows Phone (Silverlight) side of the host-neutral XAML reader: its namespaces, the text forms of its
// value types and how its objects are made; bindings, resources, names, templates and dependency properties are the shared
// StandIn.Xaml.Core.ElementXamlHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using StandIn.Xaml;
using StandIn.Xaml.Core;

namespace StandIn.WindowsPhone
{
    public sealed class PhoneXamlHost : ElementXamlHost
    {
        private static readonly string[] Namespaces =
        {
            "System.Windows", "System.Windows.Controls", "System.Windows.Controls.Primitives", "System.Windows.Shapes",
            "System.Windows.Media", "System.Windows.Media.Animation", "System.Windows.Media.Imaging", "System.Windows.Documents",
            "System.Windows.Data", "System.Windows.Input", "System.Windows.Navigation", "System.Windows.Automation",
        };

        public override IReadOnlyList<string> PresentationNamespaces => Namespaces;

        public override IEnumerable<string> MapXmlNamespace(string uri, out string assemblyHint)
        {
            switch (uri)
            {
                case "http://schemas.microsoft.com/expression/2010/interactivity":
                    assemblyHint = null;
                    return new[] { "System.Windows.Interactivity" };
                case "http://schemas.microsoft.com/expression/2010/interactions":
                    assemblyHint = null;
                    return new[] { "Microsoft.Expression.Interactivity.Core", "Microsoft.Expression.Interactivity.Input", "Microsoft.Expression.Interactivity.Media" };
            }
            return base.MapXmlNamespace(uri, out assemblyHint);
        }

        /// <summary>The phone's text forms of its value types (shared with bindings).</summary>
        public static bool TryConvertText(string text, Type type, out object value)
        {
            value = null;
            text = text?.Trim() ?? "";
            var inv = CultureInfo.InvariantCulture;
            double[] Numbers() => XamlValueText.Numbers(text);
            if (type == typeof(ImageSource) || type == typeof(BitmapSource) || type == typeof(BitmapImage))
            {
                // A picture's address as text (Image.Source="{Binding SomeUriText}"), as the phone converts it.
                if (text.Length > 0) value = new BitmapImage(new Uri(text, UriKind.RelativeOrAbsolute));
                return value != null;
            }
            if (type == typeof(Brush) || type == typeof(SolidColorBrush))
            {
                if (TryParseColor(text, out var color)) value = new SolidColorBrush(color);
                return value != null;
            }
            if (type == typeof(Color))
            {
                if (TryParseColor(text, out var color)) value = color;
                return value != null;
            }
            if (type == typeof(Thickness))
            {
                var n = Numbers();
                value = n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1], n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
                return true;
            }
            if (type == typeof(CornerRadius))
            {
                var n = Numbers();
                value = n.Length == 1 ? new CornerRadius(n[0]) : new CornerRadius(n[0], n[1], n[2], n[3]);
                return true;
            }
            if (type == typeof(GridLength))
            {
                if (string.Equals(text, "Auto", StringComparison.OrdinalIgnoreCase)) value = GridLength.Auto;
                else if (text.EndsWith("*")) value = new GridLength(text.Length == 1 ? 1 : double.Parse(text.TrimEnd('*'), inv), GridUnitType.Star);
                else value = new GridLength(double.Parse(text, inv));
                return true;
            }
            if (type == typeof(Point))
            {
                var n = Numbers();
                value = new Point(n[0], n[1]);
                return true;
            }
            if (type == typeof(Size))
            {
                var n = Numbers();
                value = new Size(n[0], n[1]);
                return true;
            }
            if (type == typeof(Rect))
            {
                var n = Numbers();
                value = new Rect(n[0], n[1], n[2], n[3]);
                return true;
            }
            if (type == typeof(FontFamily))
            {
                value = new FontFamily(text);
                return true;
            }
            if (type == typeof(FontWeight))
            {
                value = XamlValueText.Named(typeof(FontWeights), text, FontWeights.Normal);
                return true;
            }
            if (type == typeof(FontStyle))
            {
                value = string.Equals(text, "Italic", StringComparison.OrdinalIgnoreCase) ? FontStyles.Italic : FontStyles.Normal;
                return true;
            }
            if (type == typeof(FontStretch))
            {
                value = new FontStretch(5);
                return true;
            }
            if (type == typeof(Duration))
            {
                value = string.Equals(text, "Automatic", StringComparison.OrdinalIgnoreCase) ? Duration.Automatic
                    : string.Equals(text, "Forever", StringComparison.OrdinalIgnoreCase) ? Duration.Forever
                    : new Duration(TimeSpan.Parse(text, inv));
                return true;
            }
            if (type == typeof(System.Windows.Markup.XmlLanguage))
            {
                value = System.Windows.Markup.XmlLanguage.GetLanguage(text);
                return true;
            }
            if (type == typeof(Geometry) || type == typeof(Transform) || type == typeof(Projection) || type == typeof(CacheMode))
            {
                // Shapes, transforms and projections have no effect without rendering.
                value = type == typeof(Transform) ? new MatrixTransform() : type == typeof(CacheMode) ? new BitmapCache() : null;
                return true;
            }
            return XamlValueText.TryFromXamlText(text, type, out value);
        }

        private static bool TryParseColor(string text, out Color color) =>
            XamlValueText.TryParseColor(text, typeof(Colors), Color.FromArgb, key => ThemeResources.TryGet(key, out var theme) ? theme : null, out color);

        protected override XamlPlatform Platform => PhonePlatform.Instance;

        protected override Type PropertyPathType => typeof(PropertyPath);

        protected override object CreatePropertyPath(string path) => new PropertyPath(path);

        protected override bool IsImageSourceType(Type type) => type == typeof(ImageSource) || type == typeof(BitmapSource) || type == typeof(BitmapImage);

        protected override object CreateBitmapImage(Uri uri) => new BitmapImage(uri);

        protected override BindingSpec CreateBinding() => new Binding();

        protected override object CreateRelativeSource(string mode) => new RelativeSource((RelativeSourceMode)Enum.Parse(typeof(RelativeSourceMode), mode, true));

        protected override void SetBinding(ObjectCore target, PropertyCore dp, BindingSpec binding) =>
            BindingOperations.SetBinding((DependencyObject)target, (DependencyProperty)dp, (BindingBase)binding);

        protected override PropertyCore RegisterClrShim(string name, PropertyInfo property) =>
            DependencyProperty.Register(name, property.PropertyType, typeof(ClrPropertyShimOwner), new PropertyMetadata(null, (d, e) => property.SetValue(d, e.NewValue)));

        protected override bool TryAddText(object collection, string text)
        {
            if (!(collection is InlineCollection inlines)) return false;
            inlines.Add(new Run { Text = text });
            return true;
        }

        public override void OnCreated(object instance, XamlContext context)
        {
            if (instance is System.Windows.Media.Animation.Timeline timeline && context.NameScope is FrameworkElement scope) timeline.NameScopeOwner = scope;
        }

        /// <summary>Owner type of the hidden properties {Binding} uses on plain CLR properties.</summary>
        private sealed class ClrPropertyShimOwner
        {
        }
    }
}
