// Stand-in support: the part of the XAML reader's host both UI stand-ins share: {Binding}/{TemplateBinding}/{RelativeSource}/
// {StaticResource}/{ThemeResource}, setter properties, name scopes, templates, dependency properties and attached properties,
// resource look-up; each host adds its namespaces, its value types and how its objects are made.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace StandIn.Xaml.Core
{
    public abstract class ElementXamlHost : XamlHost
    {
        private static readonly HashSet<(Type, string)> WarnedKeys = new HashSet<(Type, string)>();
        private static readonly Dictionary<(Type, PropertyInfo), PropertyCore> ClrShims = new Dictionary<(Type, PropertyInfo), PropertyCore>();

        /// <summary>The host's value conversions and UI thread.</summary>
        protected abstract XamlPlatform Platform { get; }

        /// <summary>The host's PropertyPath type and how one is made from text.</summary>
        protected abstract Type PropertyPathType { get; }

        protected abstract object CreatePropertyPath(string path);

        /// <summary>Image source types whose attribute text is an image URI.</summary>
        protected abstract bool IsImageSourceType(Type type);

        protected abstract object CreateBitmapImage(Uri uri);

        /// <summary>A new, empty Binding of the host.</summary>
        protected abstract BindingSpec CreateBinding();

        /// <summary>A RelativeSource of the host in the given mode ("Self", "TemplatedParent").</summary>
        protected abstract object CreateRelativeSource(string mode);

        /// <summary>Sets a binding on a dependency property (BindingOperations.SetBinding).</summary>
        protected abstract void SetBinding(ObjectCore target, PropertyCore dp, BindingSpec binding);

        /// <summary>Registers a hidden dependency property whose changes are written to a CLR property (for {Binding} on it).</summary>
        protected abstract PropertyCore RegisterClrShim(string name, PropertyInfo property);

        /// <summary>Text content added to a collection (inline text becomes a Run); false when the collection takes no text.</summary>
        protected virtual bool TryAddText(object collection, string text) => false;

        public override bool TryConvert(string text, Type targetType, XamlMember member, XamlContext context, out object value)
        {
            if (typeof(PropertyCore).IsAssignableFrom(targetType))
            {
                value = ResolveSetterProperty(text, member, context);
                return true;
            }
            if (targetType == PropertyPathType)
            {
                value = CreatePropertyPath(text);
                return true;
            }
            if (targetType == typeof(Type))
            {
                value = context.ResolveTypeName(text);
                return true;
            }
            if (IsImageSourceType(targetType))
            {
                value = CreateBitmapImage(new Uri(text, UriKind.RelativeOrAbsolute));
                return true;
            }
            return Platform.TryConvertText(text, targetType, out value);
        }

        private static PropertyCore ResolveSetterProperty(string text, XamlMember member, XamlContext context)
        {
            Type targetType = null;
            for (int i = context.Ancestors.Count - 1; i >= 0 && targetType == null; i--)
            {
                if (context.Ancestors[i] is ITargetTyped typed) targetType = typed.TargetType;
            }
            int dot = text.LastIndexOf('.');
            PropertyCore found = null;
            if (dot > 0)
            {
                var owner = context.ResolveTypeName(text.Substring(0, dot).Trim('(', ')'));
                found = owner != null ? PropertyCore.FindCore(owner, text.Substring(dot + 1).TrimEnd(')')) : null;
            }
            else if (targetType != null)
            {
                found = PropertyCore.FindCore(targetType, text);
            }
            if (found == null && member?.Target is IStyleSetter setter) setter.PropertyName = text;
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
                        var binding = CreateBinding();
                        SetBindingMember(binding, "Path", node.Get("Property", 0) as string, context);
                        SetBindingMember(binding, "RelativeSource", CreateRelativeSource("TemplatedParent"), context);
                        return ApplyBinding(binding, member, context);
                    }
                case "RelativeSource":
                    return CreateRelativeSource(node.Get("Mode", 0) as string ?? "Self");
                case "StaticResource":
                case "ThemeResource":
                    {
                        string key = context.Evaluate(node.Get("ResourceKey", 0), typeof(string)) as string;
                        var value = FindResource(key, context);
                        if (value is BindingSpec nested && member != null) return ApplyBinding(nested, member, context);
                        return value;
                    }
            }
            return base.ProvideValue(node, member, context);
        }

        private BindingSpec MakeBinding(MarkupExtensionNode node, XamlContext context)
        {
            var binding = CreateBinding();
            if (node.Positional.Count > 0) SetBindingMember(binding, "Path", node.Positional[0] as string, context);
            foreach (var pair in node.Named)
            {
                if (!SetBindingMember(binding, pair.Key, pair.Value, context)) throw context.Error("Unknown Binding member " + pair.Key);
            }
            return binding;
        }

        /// <summary>Sets a Binding member from its markup text or value, by the member's type (the host's Binding names them).</summary>
        private bool SetBindingMember(BindingSpec binding, string name, object raw, XamlContext context)
        {
            var property = binding.GetType().GetProperty(name);
            if (property == null || !property.CanWrite) return false;
            var type = property.PropertyType;
            object value;
            if (type == PropertyPathType) value = CreatePropertyPath(raw as string ?? "");
            else if (type == typeof(string)) value = (string)raw;
            else if (type == typeof(bool)) value = bool.Parse((string)raw);
            else if (type.IsEnum) value = Enum.Parse(type, (string)raw, true);
            else if (type == typeof(CultureInfo)) value = new CultureInfo((string)raw);
            else
            {
                value = context.Evaluate(raw, type);
                if (value != null && !type.IsInstanceOfType(value)) value = null;
            }
            property.SetValue(binding, value);
            return true;
        }

        private object ApplyBinding(BindingSpec binding, XamlMember member, XamlContext context)
        {
            if (member == null) return binding;
            if (member.ValueType != null && typeof(BindingSpec).IsAssignableFrom(member.ValueType)) return binding;
            if (member.Target is IStyleSetter) return binding;
            if (member.Target is ObjectCore target)
            {
                var dp = member.IsAttached ? PropertyCore.FindCore(member.OwnerType, member.Name) : PropertyCore.FindCore(target.GetType(), member.Name);
                if (dp == null && member.Property != null) dp = ClrShimFor(member.Property);
                if (dp != null)
                {
                    SetBinding(target, dp, binding);
                    return Handled;
                }
            }
            // Objects outside the element tree (application bar items...) cannot take bindings on the hosts either.
            return Handled;
        }

        private PropertyCore ClrShimFor(PropertyInfo property)
        {
            if (!property.CanWrite || property.GetSetMethod(true) == null) return null;
            lock (ClrShims)
            {
                var key = (GetType(), property);
                if (ClrShims.TryGetValue(key, out var dp)) return dp;
                dp = RegisterClrShim("__clr_" + property.DeclaringType.Name + "_" + property.Name, property);
                ClrShims[key] = dp;
                return dp;
            }
        }

        /// <summary>Finds a resource by key: enclosing dictionaries and elements, the application's, the host theme's.</summary>
        public object FindResource(string key, XamlContext context)
        {
            if (key == null) return null;
            for (int i = context.Ancestors.Count - 1; i >= 0; i--)
            {
                if (context.Ancestors[i] is IResourceScope scope && scope.TryGetLocalResource(key, out var value)) return value;
            }
            var root = context.Root as ObjectCore;
            for (var element = root != null && root.IsFrameworkElement ? root : null; element != null; element = element.VisualParentCore)
            {
                if (element is IResourceScope scope && scope.TryGetLocalResource(key, out var value)) return value;
            }
            var application = Platform.CurrentApplication;
            if (application != null && application.TryGetResource(key, out var appValue)) return appValue;
            if (Platform.TryGetThemeResource(key, out var theme)) return theme;
            lock (WarnedKeys)
            {
                if (WarnedKeys.Add((GetType(), key))) Console.Error.WriteLine("[xaml] " + context.Where + ": StaticResource '" + key + "' not found; using null");
            }
            return null;
        }

        public override void RegisterName(object nameScope, string name, object element, XamlContext context)
        {
            if (nameScope is ObjectCore scope && scope.IsFrameworkElement)
            {
                (scope.NameTable ??= new Dictionary<string, object>())[name] = element;
            }
            else if (nameScope is IXamlApplication app)
            {
                app.NameTable[name] = element;
            }
            if (element is ObjectCore named && named.IsFrameworkElement && string.IsNullOrEmpty(named.NameCore)) named.SetValueCore(named.NamePropertyCore, name);
            else if (!(element is ObjectCore { IsFrameworkElement: true }))
            {
                // x:Name names other objects (a VisualState, a storyboard) through their own Name property.
                var nameProperty = element.GetType().GetProperty("Name", typeof(string));
                if (nameProperty != null && nameProperty.CanWrite && string.IsNullOrEmpty((string)nameProperty.GetValue(element))) nameProperty.SetValue(element, name);
            }
        }

        public override bool IsTemplate(Type type) => typeof(IXamlTemplate).IsAssignableFrom(type);

        public override void SetTemplateContent(object template, XamlTemplateContent content, XamlContext context)
        {
            ((IXamlTemplate)template).Content = content;
        }

        public override bool TrySetMember(XamlMember member, object value, XamlContext context)
        {
            if (member.Target is IStyleSetter && member.Name == "Property" && value == null) return true; // kept by name
            if (member.Target is ObjectCore target && member.Property == null && !member.IsAttached)
            {
                var dp = PropertyCore.FindCore(target.GetType(), member.Name);
                if (dp != null)
                {
                    target.SetValueCore(dp, context.Reader.Coerce(value, dp.PropertyType, member, context));
                    return true;
                }
            }
            if (member.IsAttached && member.Target is ObjectCore attachedTarget)
            {
                // GetMethods, not GetMethod: an overloaded setter (Storyboard.SetTargetProperty) must not throw AmbiguousMatchException.
                bool hasSetter = member.OwnerType.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Any(m => m.Name == "Set" + member.Name);
                bool hasGetter = member.OwnerType.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Any(m => m.Name == "Get" + member.Name);
                if (!hasSetter && !hasGetter)
                {
                    var dp = PropertyCore.FindCore(member.OwnerType, member.Name);
                    if (dp != null)
                    {
                        attachedTarget.SetValueCore(dp, context.Reader.Coerce(value, dp.PropertyType, member, context));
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
                var dp = PropertyCore.FindCore(owner, name);
                if (dp != null) return dp.PropertyType;
            }
            return type;
        }

        public override void AddChild(object collection, object child, object key, XamlContext context)
        {
            if (child is string text && TryAddText(collection, text)) return;
            base.AddChild(collection, child, key, context);
        }

        public override object GetImplicitKey(object child) => child is IImplicitKeyed keyed ? keyed.ImplicitKey : null;
    }
}
