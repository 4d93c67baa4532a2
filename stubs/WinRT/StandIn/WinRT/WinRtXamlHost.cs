// Stand-in support: the Windows Runtime side of the host-neutral XAML reader: its namespaces, the text forms of its value types,
// how its objects are made and x:Uid; bindings, resources, names, templates and dependency properties are the shared
// StandIn.Xaml.Core.ElementXamlHost.
using Windows.UI.Text;
using Windows.UI;
using Windows.Foundation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using StandIn.Xaml;
using StandIn.Xaml.Core;

namespace StandIn.WinRT
{
    public sealed class WinRtXamlHost : ElementXamlHost
    {
        private static readonly string[] Namespaces =
        {
            "Windows.UI.Xaml", "Windows.UI.Xaml.Controls", "Windows.UI.Xaml.Controls.Primitives", "Windows.UI.Xaml.Shapes",
            "Windows.UI.Xaml.Media", "Windows.UI.Xaml.Media.Animation", "Windows.UI.Xaml.Media.Imaging", "Windows.UI.Xaml.Documents",
            "Windows.UI.Xaml.Data", "Windows.UI.Xaml.Input", "Windows.UI.Xaml.Navigation",
        };

        public override IReadOnlyList<string> PresentationNamespaces => Namespaces;

        /// <summary>The text forms of the XAML value types (shared with bindings).</summary>
        public static bool TryConvertText(string text, Type type, out object value)
        {
            value = null;
            text = text?.Trim() ?? "";
            var inv = CultureInfo.InvariantCulture;
            double[] Numbers() => XamlValueText.Numbers(text);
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
            if (type == typeof(Duration))
            {
                value = string.Equals(text, "Automatic", StringComparison.OrdinalIgnoreCase) ? Duration.Automatic
                    : string.Equals(text, "Forever", StringComparison.OrdinalIgnoreCase) ? Duration.Forever
                    : new Duration(TimeSpan.Parse(text, inv));
                return true;
            }
            if (type == typeof(Geometry) || type == typeof(Transform) || type == typeof(Projection) || type == typeof(CacheMode))
            {
                // Shapes, transforms and projections have no effect without rendering.
                value = type == typeof(Transform) ? new MatrixTransform() : type == typeof(CacheMode) ? new BitmapCache() : null;
                return true;
            }
            if (type == typeof(ImageSource) || type == typeof(BitmapSource) || type == typeof(BitmapImage))
            {
                // A picture's address bound to an image source (Windows converts it as in XAML).
                value = text.Length == 0 ? null : new BitmapImage(new Uri(text, UriKind.RelativeOrAbsolute));
                return value != null;
            }
            return XamlValueText.TryFromXamlText(text, type, out value);
        }

        private static bool TryParseColor(string text, out Color color) =>
            XamlValueText.TryParseColor(text, typeof(Colors), Color.FromArgb, key => ThemeResources.TryGet(key, out var theme) ? theme : null, out color);

        protected override XamlPlatform Platform => WinRtPlatform.Instance;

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
            if (instance is global::Windows.UI.Xaml.Media.Animation.Timeline timeline && context.NameScope is FrameworkElement scope) timeline.NameScopeOwner = scope;
        }

        /// <summary>x:Uid: the app's string table sets the element's properties from its "Uid.Property" entries.</summary>
        public override void OnCompleted(object instance, XamlContext context)
        {
            string uid = (string)context.CurrentElement?.Attribute(System.Xml.Linq.XName.Get("Uid", XamlUri));
            if (uid == null) return;
            foreach (var entry in new global::Windows.ApplicationModel.Resources.ResourceLoader().EntriesFor(uid))
            {
                var property = XamlObjectReader.FindProperty(instance.GetType(), entry.Key);
                if (property == null || !property.CanWrite) continue;
                context.Reader.AssignMember(new XamlMember(instance, entry.Key, property, null, property.PropertyType), entry.Value, context);
            }
        }

        /// <summary>Owner type of the hidden properties {Binding} uses on plain CLR properties.</summary>
        private sealed class ClrPropertyShimOwner
        {
        }
    }
}
