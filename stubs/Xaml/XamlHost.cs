// Stand-in support: the hooks a UI host (Windows Phone, WinRT stand-in) gives the host-neutral XAML reader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace StandIn.Xaml
{
    public abstract class XamlHost
    {
        /// <summary>Returned by <see cref="ProvideValue"/> when the host has applied the value itself (e.g. set a binding).</summary>
        public static readonly object Handled = new object();

        public const string PresentationUri = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        public const string XamlUri = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>CLR namespaces searched for elements of the default (presentation) XML namespace, in order.</summary>
        public abstract IReadOnlyList<string> PresentationNamespaces { get; }

        /// <summary>CLR namespaces an XML namespace URI stands for. Default: the presentation URIs map to <see cref="PresentationNamespaces"/>,
        /// "clr-namespace:X;assembly=Y" and "using:X" to X.</summary>
        public virtual IEnumerable<string> MapXmlNamespace(string uri, out string assemblyHint)
        {
            assemblyHint = null;
            if (uri == PresentationUri || uri == "http://schemas.microsoft.com/client/2007")
            {
                return PresentationNamespaces;
            }
            if (uri.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                string rest = uri.Substring("clr-namespace:".Length);
                int semi = rest.IndexOf(';');
                if (semi >= 0)
                {
                    string tail = rest.Substring(semi + 1).Trim();
                    if (tail.StartsWith("assembly=", StringComparison.Ordinal)) assemblyHint = tail.Substring("assembly=".Length);
                    rest = rest.Substring(0, semi);
                }
                return new[] { rest.Trim() };
            }
            if (uri.StartsWith("using:", StringComparison.Ordinal))
            {
                return new[] { uri.Substring("using:".Length).Trim() };
            }
            return Array.Empty<string>();
        }

        /// <summary>Finds a type; default searches the loaded assemblies.</summary>
        public virtual Type ResolveType(string clrNamespace, string typeName, string assemblyHint)
        {
            return XamlTypeIndex.Find(clrNamespace, typeName, assemblyHint);
        }

        /// <summary>Creates an element's object.</summary>
        public virtual object CreateInstance(Type type, XamlContext context)
        {
            return Activator.CreateInstance(type, nonPublic: true);
        }

        /// <summary>Host conversions from attribute text (brushes, thickness...). Return false to use the reader's general ones.</summary>
        public virtual bool TryConvert(string text, Type targetType, XamlMember member, XamlContext context, out object value)
        {
            value = null;
            return false;
        }

        /// <summary>Name of the property that takes an element's content. Default: a [ContentProperty("Name")] attribute of any namespace.</summary>
        public virtual string GetContentPropertyName(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var attribute in t.GetCustomAttributes(false))
                {
                    var at = attribute.GetType();
                    if (at.Name != "ContentPropertyAttribute") continue;
                    var nameProperty = at.GetProperty("Name");
                    if (nameProperty?.GetValue(attribute) is string name && name.Length > 0) return name;
                }
            }
            return null;
        }

        /// <summary>Evaluates a markup extension. Default handles x:Null, x:Type, x:Static; hosts handle the rest and call this for unknown ones.
        /// <paramref name="member"/> is null when the extension is an argument of another extension.</summary>
        public virtual object ProvideValue(MarkupExtensionNode node, XamlMember member, XamlContext context)
        {
            switch (node.Name)
            {
                case "Null":
                    return null;
                case "Type":
                    return context.ResolveTypeName(node.Get("TypeName", 0) as string);
                case "Static":
                    {
                        string text = node.Get("Member", 0) as string ?? "";
                        int dot = text.LastIndexOf('.');
                        var type = context.ResolveTypeName(text.Substring(0, Math.Max(dot, 0)));
                        string name = text.Substring(dot + 1);
                        var field = type.GetField(name, BindingFlags.Public | BindingFlags.Static);
                        if (field != null) return field.GetValue(null);
                        var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Static);
                        if (property != null) return property.GetValue(null);
                        throw context.Error("No static member " + text);
                    }
            }
            throw context.Error("Markup extension " + node + " is not supported by this host");
        }

        /// <summary>Records x:Name (or Name) in a name scope.</summary>
        public virtual void RegisterName(object nameScope, string name, object element, XamlContext context)
        {
        }

        /// <summary>True for template types whose content is built later (DataTemplate...).</summary>
        public virtual bool IsTemplate(Type type) => false;

        /// <summary>Gives a template its deferred content.</summary>
        public virtual void SetTemplateContent(object template, XamlTemplateContent content, XamlContext context)
        {
        }

        /// <summary>Lets the host set a member itself (dependency properties without CLR wrapper...). Return true if done.</summary>
        public virtual bool TrySetMember(XamlMember member, object value, XamlContext context) => false;

        /// <summary>Sets an attached member (Grid.Row). Default: the owner's static SetX(target, value), or GetX(target) collection for lists.</summary>
        public virtual void SetAttached(XamlMember member, object value, XamlContext context)
        {
            var owner = member.OwnerType;
            var setter = owner.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                .FirstOrDefault(m => m.Name == "Set" + member.Name && m.GetParameters().Length == 2);
            if (setter != null)
            {
                setter.Invoke(null, new[] { member.Target, context.Reader.Coerce(value, setter.GetParameters()[1].ParameterType, member, context) });
                return;
            }
            var getter = owner.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                .FirstOrDefault(m => m.Name == "Get" + member.Name && m.GetParameters().Length == 1);
            if (getter != null && getter.Invoke(null, new[] { member.Target }) is object collection && (collection is IList || collection is IDictionary))
            {
                foreach (var item in value is IEnumerable e && !(value is string) ? e.Cast<object>() : new[] { value })
                {
                    AddChild(collection, item, null, context);
                }
                return;
            }
            throw context.Error("Cannot set attached member " + member);
        }

        /// <summary>Type an attached member takes (for converting its text). Default: the static SetX parameter type.</summary>
        public virtual Type GetAttachedType(Type owner, string name)
        {
            var setter = owner.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                .FirstOrDefault(m => m.Name == "Set" + name && m.GetParameters().Length == 2);
            if (setter != null) return setter.GetParameters()[1].ParameterType;
            var getter = owner.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                .FirstOrDefault(m => m.Name == "Get" + name && m.GetParameters().Length == 1);
            return getter?.ReturnType ?? typeof(object);
        }

        /// <summary>Adds a child to a collection (IList) or dictionary (IDictionary, with key).</summary>
        public virtual void AddChild(object collection, object child, object key, XamlContext context)
        {
            if (collection is IDictionary dictionary)
            {
                dictionary[key ?? GetImplicitKey(child) ?? throw context.Error("Dictionary entry needs x:Key")] = child;
                return;
            }
            if (collection is IList list)
            {
                list.Add(child);
                return;
            }
            var add = collection.GetType().GetMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1);
            if (add != null)
            {
                add.Invoke(collection, new[] { context.Reader.Coerce(child, add.GetParameters()[0].ParameterType, null, context) });
                return;
            }
            throw context.Error("Cannot add children to " + collection.GetType().Name);
        }

        /// <summary>Key of a dictionary entry that has no x:Key (a Style's TargetType...).</summary>
        public virtual object GetImplicitKey(object child) => null;

        /// <summary>Hooks an event to a handler method of the root object.</summary>
        public virtual void HookEvent(object target, EventInfo eventInfo, object handlerOwner, string handlerName, XamlContext context)
        {
            MethodInfo method = null;
            for (var t = handlerOwner.GetType(); t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == handlerName && Delegate.CreateDelegate(eventInfo.EventHandlerType, handlerOwner, m, false) != null);
            }
            if (method == null) throw context.Error("No handler " + handlerName + " for " + eventInfo.Name + " on " + handlerOwner.GetType().FullName);
            eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, handlerOwner, method));
        }

        /// <summary>Called when an element's object exists, before its members are set.</summary>
        public virtual void OnCreated(object instance, XamlContext context)
        {
        }

        /// <summary>Called when an element's members and children are all set.</summary>
        public virtual void OnCompleted(object instance, XamlContext context)
        {
        }
    }
}
