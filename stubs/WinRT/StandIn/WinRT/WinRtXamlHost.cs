// Stand-in support: the Windows Runtime side of the host-neutral XAML reader: namespaces, value conversions,
// {Binding}/{StaticResource}/{TemplateBinding}/{RelativeSource}, name scopes, templates, dependency properties.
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

namespace StandIn.WinRT
{
    public sealed class WinRtXamlHost : XamlHost
    {
        private static readonly string[] Namespaces =
        {
            "Windows.UI.Xaml", "Windows.UI.Xaml.Controls", "Windows.UI.Xaml.Controls.Primitives", "Windows.UI.Xaml.Shapes",
            "Windows.UI.Xaml.Media", "Windows.UI.Xaml.Media.Animation", "Windows.UI.Xaml.Media.Imaging", "Windows.UI.Xaml.Documents",
            "Windows.UI.Xaml.Data", "Windows.UI.Xaml.Input", "Windows.UI.Xaml.Navigation",
        };

        private static readonly HashSet<string> WarnedKeys = new HashSet<string>();

        public override IReadOnlyList<string> PresentationNamespaces => Namespaces;

        public override bool TryConvert(string text, Type targetType, XamlMember member, XamlContext context, out object value)
        {
            if (targetType == typeof(DependencyProperty))
            {
                value = ResolveSetterProperty(text, member, context);
                return true;
            }
            if (targetType == typeof(PropertyPath))
            {
                value = new PropertyPath(text);
                return true;
            }
            if (targetType == typeof(Type))
            {
                value = context.ResolveTypeName(text);
                return true;
            }
            if (targetType == typeof(ImageSource) || targetType == typeof(BitmapSource) || targetType == typeof(BitmapImage))
            {
                value = new BitmapImage(new Uri(text, UriKind.RelativeOrAbsolute));
                return true;
            }
            return TryConvertText(text, targetType, out value);
        }

        /// <summary>The text forms of the XAML value types (shared with bindings).</summary>
        public static bool TryConvertText(string text, Type type, out object value)
        {
            value = null;
            text = text?.Trim() ?? "";
            var inv = CultureInfo.InvariantCulture;
            double[] Numbers() => text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, inv)).ToArray();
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
                var property = typeof(FontWeights).GetProperty(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
                value = property != null ? property.GetValue(null) : FontWeights.Normal;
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
            var textHook = type.GetMethod("FromXamlText", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
            if (textHook != null && type.IsAssignableFrom(textHook.ReturnType))
            {
                value = textHook.Invoke(null, new object[] { text });
                return true;
            }
            return false;
        }

        private static bool TryParseColor(string text, out Color color)
        {
            color = default(Color);
            if (text.StartsWith("#"))
            {
                string hex = text.Substring(1);
                if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
                if (hex.Length == 6) hex = "FF" + hex;
                if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint argb)) return false;
                color = Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
                return true;
            }
            var named = typeof(Colors).GetProperty(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (named != null)
            {
                color = (Color)named.GetValue(null);
                return true;
            }
            if (ThemeResources.TryGet(text, out var theme) && theme is Color themed)
            {
                color = themed;
                return true;
            }
            return false;
        }

        private static DependencyProperty ResolveSetterProperty(string text, XamlMember member, XamlContext context)
        {
            Type targetType = null;
            for (int i = context.Ancestors.Count - 1; i >= 0 && targetType == null; i--)
            {
                if (context.Ancestors[i] is Style style) targetType = style.TargetType;
                else if (context.Ancestors[i] is ControlTemplate template) targetType = template.TargetType;
            }
            int dot = text.LastIndexOf('.');
            DependencyProperty found = null;
            if (dot > 0)
            {
                var owner = context.ResolveTypeName(text.Substring(0, dot).Trim('(', ')'));
                found = owner != null ? DependencyProperty.Find(owner, text.Substring(dot + 1).TrimEnd(')')) : null;
            }
            else if (targetType != null)
            {
                found = DependencyProperty.Find(targetType, text);
            }
            if (found == null && member?.Target is Setter setter) setter.PropertyName = text;
            return found;
        }

        public override object ProvideValue(MarkupExtensionNode node, XamlMember member, XamlContext context)
        {
            switch (node.Name)
            {
                case "Binding":
                    return ApplyBinding(MakeBinding(node, context), member, context);
                case "TemplateBinding":
                    {
                        var binding = new Binding(node.Get("Property", 0) as string) { RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent) };
                        return ApplyBinding(binding, member, context);
                    }
                case "RelativeSource":
                    {
                        string mode = node.Get("Mode", 0) as string ?? "Self";
                        return new RelativeSource((RelativeSourceMode)Enum.Parse(typeof(RelativeSourceMode), mode, true));
                    }
                case "StaticResource":
                case "ThemeResource":
                    {
                        string key = context.Evaluate(node.Get("ResourceKey", 0), typeof(string)) as string;
                        var value = FindResource(key, context);
                        if (value is Binding nested && member != null) return ApplyBinding(nested, member, context);
                        return value;
                    }
            }
            return base.ProvideValue(node, member, context);
        }

        private static Binding MakeBinding(MarkupExtensionNode node, XamlContext context)
        {
            var binding = new Binding();
            if (node.Positional.Count > 0) binding.Path = new PropertyPath(node.Positional[0] as string ?? "");
            foreach (var pair in node.Named)
            {
                switch (pair.Key)
                {
                    case "Path": binding.Path = new PropertyPath(pair.Value as string ?? ""); break;
                    case "Mode": binding.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), (string)pair.Value, true); break;
                    case "Converter": binding.Converter = context.Evaluate(pair.Value, typeof(IValueConverter)) as IValueConverter; break;
                    case "ConverterParameter": binding.ConverterParameter = context.Evaluate(pair.Value, typeof(object)); break;
                    case "ConverterLanguage": binding.ConverterLanguage = (string)pair.Value; break;
                    case "ElementName": binding.ElementName = (string)pair.Value; break;
                    case "RelativeSource": binding.RelativeSource = context.Evaluate(pair.Value, typeof(RelativeSource)) as RelativeSource; break;
                    case "Source": binding.Source = context.Evaluate(pair.Value, typeof(object)); break;
                    case "StringFormat": binding.StringFormat = (string)pair.Value; break;
                    case "FallbackValue": binding.FallbackValue = context.Evaluate(pair.Value, typeof(object)); break;
                    case "TargetNullValue": binding.TargetNullValue = context.Evaluate(pair.Value, typeof(object)); break;
                    case "UpdateSourceTrigger": binding.UpdateSourceTrigger = (UpdateSourceTrigger)Enum.Parse(typeof(UpdateSourceTrigger), (string)pair.Value, true); break;
                    case "ValidatesOnExceptions": binding.ValidatesOnExceptions = bool.Parse((string)pair.Value); break;
                    case "ValidatesOnDataErrors": binding.ValidatesOnDataErrors = bool.Parse((string)pair.Value); break;
                    case "ValidatesOnNotifyDataErrors": binding.ValidatesOnNotifyDataErrors = bool.Parse((string)pair.Value); break;
                    case "NotifyOnValidationError": binding.NotifyOnValidationError = bool.Parse((string)pair.Value); break;
                    case "BindsDirectlyToSource": binding.BindsDirectlyToSource = bool.Parse((string)pair.Value); break;
                    default: throw context.Error("Unknown Binding member " + pair.Key);
                }
            }
            return binding;
        }

        private static object ApplyBinding(Binding binding, XamlMember member, XamlContext context)
        {
            if (member == null) return binding;
            if (member.ValueType != null && typeof(BindingBase).IsAssignableFrom(member.ValueType)) return binding;
            if (member.Target is Setter) return binding;
            if (member.Target is DependencyObject target)
            {
                var dp = member.IsAttached ? DependencyProperty.Find(member.OwnerType, member.Name) : DependencyProperty.Find(target.GetType(), member.Name);
                if (dp == null && member.Property != null) dp = ClrPropertyShim.For(member.Property);
                if (dp != null)
                {
                    BindingOperations.SetBinding(target, dp, binding);
                    return Handled;
                }
            }
            // Objects outside the element tree (application bar items...) cannot take bindings.
            return Handled;
        }

        /// <summary>Finds a resource by key: enclosing dictionaries and elements, the application's, the built-in theme's.</summary>
        public static object FindResource(string key, XamlContext context)
        {
            if (key == null) return null;
            for (int i = context.Ancestors.Count - 1; i >= 0; i--)
            {
                var ancestor = context.Ancestors[i];
                if (ancestor is ResourceDictionary dictionary && dictionary.TryGetLocal(key, out var value)) return value;
                if (ancestor is FrameworkElement element && element.HasResources && element.Resources.TryGetLocal(key, out value)) return value;
                if (ancestor is Application app && app.Resources.TryGetLocal(key, out value)) return value;
            }
            for (var element = context.Root as UIElement; element != null; element = element.VisualParent)
            {
                if (element is FrameworkElement fe && fe.HasResources && fe.Resources.TryGetLocal(key, out var value)) return value;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue)) return appValue;
            if (ThemeResources.TryGet(key, out var theme)) return theme;
            lock (WarnedKeys)
            {
                if (WarnedKeys.Add(key)) Console.Error.WriteLine("[xaml] " + context.Where + ": StaticResource '" + key + "' not found; using null");
            }
            return null;
        }

        public override void RegisterName(object nameScope, string name, object element, XamlContext context)
        {
            if (nameScope is FrameworkElement scope)
            {
                (scope.NameTable ??= new Dictionary<string, object>())[name] = element;
            }
            else if (nameScope is Application app)
            {
                app.NameTable[name] = element;
            }
            if (element is FrameworkElement fe && string.IsNullOrEmpty(fe.Name)) fe.Name = name;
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

        public override bool IsTemplate(Type type) => typeof(FrameworkTemplate).IsAssignableFrom(type);

        public override void SetTemplateContent(object template, XamlTemplateContent content, XamlContext context)
        {
            ((FrameworkTemplate)template).Content = content;
        }

        public override bool TrySetMember(XamlMember member, object value, XamlContext context)
        {
            if (member.Target is Setter setter && member.Name == "Property" && value == null) return true; // kept by name
            if (member.Target is DependencyObject target && member.Property == null && !member.IsAttached)
            {
                var dp = DependencyProperty.Find(target.GetType(), member.Name);
                if (dp != null)
                {
                    target.SetValue(dp, context.Reader.Coerce(value, dp.PropertyType, member, context));
                    return true;
                }
            }
            if (member.IsAttached && member.Target is DependencyObject attachedTarget)
            {
                // GetMethods, not GetMethod: an overloaded setter (Storyboard.SetTargetProperty) must not throw AmbiguousMatchException.
                bool hasSetter = member.OwnerType.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Any(m => m.Name == "Set" + member.Name);
                bool hasGetter = member.OwnerType.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Any(m => m.Name == "Get" + member.Name);
                if (!hasSetter && !hasGetter)
                {
                    var dp = DependencyProperty.Find(member.OwnerType, member.Name);
                    if (dp != null)
                    {
                        attachedTarget.SetValue(dp, context.Reader.Coerce(value, dp.PropertyType, member, context));
                        return true;
                    }
                }
            }
            return false;
        }

        public override Type GetAttachedType(Type owner, string name)
        {
            var type = base.GetAttachedType(owner, name);
            if (type == typeof(object))
            {
                var dp = DependencyProperty.Find(owner, name);
                if (dp != null) return dp.PropertyType;
            }
            return type;
        }

        public override void AddChild(object collection, object child, object key, XamlContext context)
        {
            if (collection is InlineCollection inlines && child is string text)
            {
                inlines.Add(new Run { Text = text });
                return;
            }
            base.AddChild(collection, child, key, context);
        }

        public override object GetImplicitKey(object child)
        {
            if (child is Style style) return style.TargetType;
            if (child is DataTemplate template) return template.DataType;
            return null;
        }
    }
}
