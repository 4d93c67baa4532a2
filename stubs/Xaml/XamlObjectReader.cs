// Stand-in support: the host-neutral XAML object reader (elements -> objects by reflection, members, names, events, templates).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace StandIn.Xaml
{
    public sealed class XamlObjectReader
    {
        private static readonly XNamespace X = XamlHost.XamlUri;

        public XamlObjectReader(XamlHost host)
        {
            Host = host ?? throw new ArgumentNullException(nameof(host));
        }

        public XamlHost Host { get; }

        /// <summary>Reads XAML text. With <paramref name="root"/> (an x:Class instance) the root element's members are set on it.</summary>
        public object Load(string xaml, object root = null, string sourceName = null, IEnumerable<object> ancestors = null)
        {
            XDocument document;
            try
            {
                document = XDocument.Parse(xaml, LoadOptions.SetLineInfo);
            }
            catch (System.Xml.XmlException ex)
            {
                throw new XamlLoadException((sourceName ?? "xaml") + ": " + ex.Message, ex);
            }
            var context = new XamlContext(this, root, root, sourceName, ancestors);
            return LoadElement(document.Root, context, root);
        }

        /// <summary>Reads the x:Class name of a XAML text's root, or null.</summary>
        public static string ReadClassName(string xaml)
        {
            var document = XDocument.Parse(xaml);
            return (string)document.Root.Attribute(X + "Class");
        }

        internal object LoadTemplateContent(XElement element, object root, string sourceName, List<object> ancestors)
        {
            var context = new XamlContext(this, root, null, sourceName, ancestors);
            return LoadElement(element, context, null);
        }

        internal Type ResolveType(XNamespace ns, string localName, XamlContext context, bool throwIfMissing)
        {
            if (ns == X)
            {
                switch (localName)
                {
                    case "String": return typeof(string);
                    case "Double": return typeof(double);
                    case "Int32": return typeof(int);
                    case "Boolean": return typeof(bool);
                    case "Object": return typeof(object);
                    case "Char": return typeof(char);
                    case "Decimal": return typeof(decimal);
                    case "Int64": return typeof(long);
                    case "TimeSpan": return typeof(TimeSpan);
                    case "Uri": return typeof(Uri);
                }
            }
            foreach (var clrNamespace in Host.MapXmlNamespace(ns.NamespaceName, out string assemblyHint))
            {
                var type = Host.ResolveType(clrNamespace, localName, assemblyHint);
                if (type != null) return type;
            }
            if (throwIfMissing) throw context.Error("Unknown type " + localName + " in xmlns '" + ns.NamespaceName + "'");
            return null;
        }

        private object LoadElement(XElement element, XamlContext context, object existing)
        {
            var previousElement = context.CurrentElement;
            context.CurrentElement = element;
            try
            {
                var type = existing?.GetType() ?? ResolveType(element.Name.Namespace, element.Name.LocalName, context, throwIfMissing: true);
                if (existing == null && IsTextValueType(type))
                {
                    return ConvertText(CollapseText(element), type, null, context);
                }
                if (existing == null && IsTextOnly(element) && Host.GetContentPropertyName(type) == null
                    && !typeof(IList).IsAssignableFrom(type) && !typeof(IDictionary).IsAssignableFrom(type))
                {
                    // <Color x:Key="Accent">#FF1BA1E2</Color>, <Thickness>12,0</Thickness>: the element's text is the value.
                    return ConvertText(CollapseText(element), type, null, context);
                }
                object instance = existing;
                if (instance == null)
                {
                    try
                    {
                        instance = Host.CreateInstance(type, context);
                    }
                    catch (TargetInvocationException ex)
                    {
                        throw context.Error("Creating " + type.FullName + " failed: " + ex.InnerException?.Message, ex.InnerException ?? ex);
                    }
                    catch (MissingMethodException ex)
                    {
                        throw context.Error("Cannot create " + type.FullName + ": " + ex.Message, ex);
                    }
                }
                if (context.Root == null) context.Root = instance;
                if (context.NameScope == null) context.NameScope = instance;
                Host.OnCreated(instance, context);
                context.Push(instance);
                try
                {
                    string name = (string)element.Attribute(X + "Name");
                    if (name != null) Host.RegisterName(context.NameScope, name, instance, context);
                    foreach (var attribute in element.Attributes())
                    {
                        context.CurrentElement = element;
                        SetAttribute(instance, type, element, attribute, context);
                    }
                    if (Host.IsTemplate(type))
                    {
                        var contentElement = element.Elements().FirstOrDefault(e => !e.Name.LocalName.Contains('.'));
                        foreach (var propertyElement in element.Elements().Where(e => e.Name.LocalName.Contains('.')))
                        {
                            SetPropertyElement(instance, type, propertyElement, context);
                        }
                        if (contentElement != null)
                        {
                            Host.SetTemplateContent(instance, new XamlTemplateContent(this, contentElement, context.Root, context.SourceName, context.SnapshotAncestors()), context);
                        }
                    }
                    else
                    {
                        ReadChildren(instance, type, element, context);
                    }
                    context.CurrentElement = element;
                    Host.OnCompleted(instance, context);
                }
                finally
                {
                    context.Pop();
                }
                return instance;
            }
            finally
            {
                context.CurrentElement = previousElement;
            }
        }

        private static bool IsTextOnly(XElement element)
        {
            return !element.HasElements && CollapseText(element).Length > 0
                && !element.Attributes().Any(a => !a.IsNamespaceDeclaration && a.Name.Namespace != X);
        }

        private static bool IsTextValueType(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(TimeSpan)
                || type == typeof(Uri) || type == typeof(DateTime);
        }

        private void SetAttribute(object instance, Type type, XElement element, XAttribute attribute, XamlContext context)
        {
            if (attribute.IsNamespaceDeclaration) return;
            var ns = attribute.Name.Namespace;
            string localName = attribute.Name.LocalName;
            if (ns == X) return; // x:Name handled, x:Class/x:Key/x:ClassModifier/x:FieldModifier/x:Uid need nothing here
            if (ns == XNamespace.Xml) return;
            if (ns != XNamespace.None && !Host.MapXmlNamespace(ns.NamespaceName, out _).Any()) return; // designer/compat namespaces (d:, mc:)

            int dot = localName.IndexOf('.');
            if (dot > 0)
            {
                var ownerNs = ns == XNamespace.None ? element.GetDefaultNamespace() : ns;
                var owner = ResolveType(ownerNs, localName.Substring(0, dot), context, throwIfMissing: true);
                string memberName = localName.Substring(dot + 1);
                if (owner.IsAssignableFrom(type) && (FindProperty(type, memberName) != null || FindEvent(type, memberName) != null))
                {
                    SetPlainAttribute(instance, type, memberName, attribute.Value, context);
                    return;
                }
                var attachedEvent = FindEvent(owner, memberName);
                var member = new XamlMember(instance, memberName, null, owner, Host.GetAttachedType(owner, memberName));
                object value = EvaluateAttributeValue(attribute.Value, member, context);
                if (value == XamlHost.Handled) return;
                if (Host.TrySetMember(member, value, context)) return;
                Host.SetAttached(member, value, context);
                return;
            }
            if (localName == "Name")
            {
                // Name="x" names the element like x:Name.
                Host.RegisterName(context.NameScope, attribute.Value, instance, context);
            }
            SetPlainAttribute(instance, type, localName, attribute.Value, context);
        }

        private void SetPlainAttribute(object instance, Type type, string memberName, string text, XamlContext context)
        {
            var eventInfo = FindEvent(type, memberName);
            if (eventInfo != null && !MarkupExtensionParser.IsMarkupExtension(text))
            {
                Host.HookEvent(instance, eventInfo, context.Root, text.Trim(), context);
                return;
            }
            var property = FindProperty(type, memberName);
            var member = new XamlMember(instance, memberName, property, null, property?.PropertyType);
            object value = EvaluateAttributeValue(text, member, context);
            if (value == XamlHost.Handled) return;
            AssignMember(member, value, context);
        }

        private object EvaluateAttributeValue(string text, XamlMember member, XamlContext context)
        {
            if (MarkupExtensionParser.IsMarkupExtension(text))
            {
                return Host.ProvideValue(MarkupExtensionParser.Parse(text), member, context);
            }
            return ConvertText(MarkupExtensionParser.Unescape(text), member.ValueType, member, context);
        }

        /// <summary>Sets a member to a value (converting it), through the host first, then the CLR property.</summary>
        public void AssignMember(XamlMember member, object value, XamlContext context)
        {
            if (Host.TrySetMember(member, value, context)) return;
            if (member.IsAttached)
            {
                Host.SetAttached(member, value, context);
                return;
            }
            var property = member.Property;
            if (property == null)
            {
                throw context.Error("Type " + member.Target.GetType().FullName + " has no member " + member.Name);
            }
            if (property.CanWrite && property.GetSetMethod(true) != null)
            {
                bool collectionIntoCollection = value != null && !property.PropertyType.IsInstanceOfType(value) && IsCollection(property.PropertyType)
                    && property.GetValue(member.Target) != null;
                if (!collectionIntoCollection)
                {
                    property.SetValue(member.Target, Coerce(value, property.PropertyType, member, context));
                    return;
                }
            }
            var existing = property.GetValue(member.Target);
            if (existing != null && IsCollection(existing.GetType()))
            {
                var items = value is IEnumerable e && !(value is string) && !(value is IDictionary) ? e.Cast<object>().ToList() : new List<object> { value };
                foreach (var item in items) Host.AddChild(existing, item, null, context);
                return;
            }
            throw context.Error("Member " + member + " of " + member.Target.GetType().Name + " cannot be set");
        }

        private static bool IsCollection(Type type)
        {
            return typeof(IList).IsAssignableFrom(type) || typeof(IDictionary).IsAssignableFrom(type);
        }

        /// <summary>Makes a value fit a type: text is converted, numbers changed, others passed as they are.</summary>
        public object Coerce(object value, Type type, XamlMember member, XamlContext context)
        {
            if (value == null || type == null || type.IsInstanceOfType(value)) return value;
            if (value is string text) return ConvertText(text, type, member, context);
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (underlying.IsInstanceOfType(value)) return value;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying) && !underlying.IsEnum)
            {
                try { return Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture); } catch (Exception) { }
            }
            if (Host.TryConvert(value.ToString(), type, member, context, out var converted)) return converted;
            return value;
        }

        /// <summary>Converts attribute text to a type: host converters first, then enums, primitives, TimeSpan, Uri, TypeConverter, Parse, string ctor.</summary>
        public object ConvertText(string text, Type type, XamlMember member, XamlContext context)
        {
            if (type == null || type == typeof(string) || type == typeof(object)) return text;
            if (Host.TryConvert(text, type, member, context, out var value)) return value;
            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                if (string.IsNullOrWhiteSpace(text) || text == "null") return null;
                return ConvertText(text, underlying, member, context);
            }
            text = text.Trim();
            try
            {
                if (type.IsEnum)
                {
                    return Enum.Parse(type, text.Replace('|', ','), ignoreCase: true);
                }
                if (type == typeof(bool)) return bool.Parse(text);
                if (type == typeof(double))
                {
                    if (string.Equals(text, "Auto", StringComparison.OrdinalIgnoreCase) || text == "NaN") return double.NaN;
                    if (string.Equals(text, "Infinity", StringComparison.OrdinalIgnoreCase)) return double.PositiveInfinity;
                    return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                if (type == typeof(float)) return float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
                if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                if (type == typeof(TimeSpan)) return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture);
                if (type == typeof(Uri)) return new Uri(text, UriKind.RelativeOrAbsolute);
                if (type == typeof(Type)) return context.ResolveTypeName(text);
                var converterAttribute = type.GetCustomAttribute<TypeConverterAttribute>();
                if (converterAttribute != null)
                {
                    var converterType = Type.GetType(converterAttribute.ConverterTypeName) ?? XamlTypeIndex.Find(null, converterAttribute.ConverterTypeName);
                    if (converterType != null && Activator.CreateInstance(converterType) is TypeConverter converter && converter.CanConvertFrom(typeof(string)))
                    {
                        return converter.ConvertFromInvariantString(text);
                    }
                }
                var parse = type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
                if (parse != null && type.IsAssignableFrom(parse.ReturnType)) return parse.Invoke(null, new object[] { text });
                var ctor = type.GetConstructor(new[] { typeof(string) });
                if (ctor != null) return ctor.Invoke(new object[] { text });
            }
            catch (XamlLoadException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw context.Error("Cannot convert '" + text + "' to " + type.Name + (member != null ? " for " + member : ""), ex);
            }
            throw context.Error("No conversion from '" + text + "' to " + type.FullName + (member != null ? " for " + member : ""));
        }

        private void ReadChildren(object instance, Type type, XElement element, XamlContext context)
        {
            var contentNodes = element.Nodes().Where(n => (n is XElement e && !e.Name.LocalName.Contains('.')) || (n is XText t && Collapse(t.Value).Length > 0)).ToList();
            string contentName = contentNodes.Count > 0 ? Host.GetContentPropertyName(type) : null;
            object target = null; // the collection content is added to as it is read (so later entries can use earlier ones)
            XamlMember single = null;
            if (contentNodes.Count > 0)
            {
                if (contentName == null)
                {
                    if (instance is IList || instance is IDictionary || type.GetMethods().Any(m => m.Name == "Add" && m.GetParameters().Length == 1)) target = instance;
                    else throw context.Error(type.Name + " takes no content");
                }
                else
                {
                    var property = FindProperty(type, contentName);
                    single = new XamlMember(instance, contentName, property, null, property?.PropertyType);
                    target = CollectionTarget(instance, property, contentNodes);
                }
            }
            var values = new List<object>();
            var text = new StringBuilder();
            foreach (var node in element.Nodes())
            {
                if (node is XText xtext)
                {
                    text.Append(xtext.Value);
                    continue;
                }
                if (!(node is XElement child)) continue;
                if (child.Name.LocalName.Contains('.'))
                {
                    FlushContentText(text, target, values, context);
                    SetPropertyElement(instance, type, child, context);
                    continue;
                }
                FlushContentText(text, target, values, context);
                var value = LoadElement(child, context, null);
                context.CurrentElement = element;
                if (target != null) Host.AddChild(target, value, ReadKey(child, value, context), context);
                else values.Add(value);
            }
            FlushContentText(text, target, values, context);
            context.CurrentElement = element;
            if (target != null || values.Count == 0) return;
            if (values.Count > 1) throw context.Error(type.Name + "." + contentName + " takes one child, got " + values.Count);
            AssignMember(single, values[0], context);
        }

        /// <summary>The collection a property's children go into, or null when the property takes the single child itself.</summary>
        private object CollectionTarget(object instance, PropertyInfo property, List<XNode> children)
        {
            if (property == null) return null;
            var current = property.CanRead ? property.GetValue(instance) : null;
            bool collection = IsCollection(property.PropertyType) || (current != null && IsCollection(current.GetType()));
            if (!collection) return null;
            var elements = children.OfType<XElement>().ToList();
            if (elements.Count == 1 && property.CanWrite && property.GetSetMethod(true) != null && children.Count == 1)
            {
                // One child that is itself the collection (<Grid.Resources><ResourceDictionary>...) is assigned, not added.
                var childType = ResolveType(elements[0].Name.Namespace, elements[0].Name.LocalName, null, throwIfMissing: false);
                if (childType != null && property.PropertyType.IsAssignableFrom(childType)) return null;
            }
            if (current == null)
            {
                current = Activator.CreateInstance(property.PropertyType);
                property.SetValue(instance, current);
            }
            return current;
        }

        private void FlushContentText(StringBuilder text, object target, List<object> values, XamlContext context)
        {
            if (text.Length == 0) return;
            string collapsed = Collapse(text.ToString());
            text.Clear();
            if (collapsed.Length == 0) return;
            if (target != null) Host.AddChild(target, collapsed, null, context);
            else values.Add(collapsed);
        }

        private static string CollapseText(XElement element)
        {
            return Collapse(string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value)));
        }

        private static string Collapse(string text)
        {
            var sb = new StringBuilder();
            bool space = false;
            foreach (char c in text)
            {
                if (char.IsWhiteSpace(c)) { space = true; continue; }
                if (space && sb.Length > 0) sb.Append(' ');
                space = false;
                sb.Append(c);
            }
            return sb.ToString();
        }

        private object ReadKey(XElement child, object value, XamlContext context)
        {
            var keyAttribute = child.Attribute(X + "Key");
            if (keyAttribute != null)
            {
                if (MarkupExtensionParser.IsMarkupExtension(keyAttribute.Value))
                {
                    context.CurrentElement = child;
                    return Host.ProvideValue(MarkupExtensionParser.Parse(keyAttribute.Value), null, context);
                }
                return keyAttribute.Value;
            }
            var nameAttribute = child.Attribute(X + "Name");
            if (nameAttribute != null) return nameAttribute.Value;
            return null;
        }

        private void SetPropertyElement(object instance, Type type, XElement propertyElement, XamlContext context)
        {
            context.CurrentElement = propertyElement;
            string localName = propertyElement.Name.LocalName;
            int dot = localName.IndexOf('.');
            var owner = ResolveType(propertyElement.Name.Namespace, localName.Substring(0, dot), context, throwIfMissing: true);
            string memberName = localName.Substring(dot + 1);
            var children = propertyElement.Nodes().Where(n => n is XElement || (n is XText t && Collapse(t.Value).Length > 0)).ToList();
            bool attached = !owner.IsAssignableFrom(type) || FindProperty(type, memberName) == null;
            PropertyInfo property = attached ? null : FindProperty(type, memberName);
            object target = attached ? null : CollectionTarget(instance, property, children);
            var values = new List<object>();
            foreach (var node in children)
            {
                object value;
                object key = null;
                if (node is XElement child)
                {
                    value = LoadElement(child, context, null);
                    context.CurrentElement = propertyElement;
                    key = ReadKey(child, value, context);
                }
                else
                {
                    value = Collapse(((XText)node).Value);
                }
                if (target != null) Host.AddChild(target, value, key, context);
                else values.Add(value);
            }
            context.CurrentElement = propertyElement;
            if (target != null) return;
            if (attached)
            {
                var member = new XamlMember(instance, memberName, null, owner, Host.GetAttachedType(owner, memberName));
                object value = values.Count == 1 && !IsCollection(member.ValueType) ? values[0] : values;
                if (Host.TrySetMember(member, value, context)) return;
                Host.SetAttached(member, value, context);
                return;
            }
            if (values.Count == 0) return;
            if (values.Count > 1) throw context.Error(localName + " takes one value, got " + values.Count);
            AssignMember(new XamlMember(instance, memberName, property, null, property.PropertyType), values[0], context);
        }

        /// <summary>The most derived public (or non-public) instance property of that name.</summary>
        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
                if (property != null) return property;
            }
            return null;
        }

        public static EventInfo FindEvent(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var eventInfo = t.GetEvent(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (eventInfo != null) return eventInfo;
            }
            return null;
        }
    }
}
