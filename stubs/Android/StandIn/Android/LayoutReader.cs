// Stand-in support: inflation of layout XML. Element names are framework short names (TextView, LinearLayout ...),
// Java class names (android.support.v7.widget.Toolbar) or .NET type names of app views (any letter case of the
// namespace); <include>, <merge>, <fragment> and <view class=...> work as on Android.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace StandIn.Android
{
    public static class LayoutReader
    {
        private static readonly Dictionary<string, Type> TypeCache = new Dictionary<string, Type>(StringComparer.Ordinal);
        private static readonly string[] FrameworkPrefixes = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

        /// <summary>Resolves an element name to a view type (hook for the binding stand-in's abbreviations).</summary>
        public static Func<string, Type> ExtraTypeResolver { get; set; }

        /// <summary>Called for &lt;fragment&gt; elements: (inflater context, class name, tag, id, container) returns the fragment's view.</summary>
        public static Func<Context, string, string, int, ViewGroup, View> FragmentInflater { get; set; }

        public static View Inflate(LayoutInflater inflater, int resource, ViewGroup root, bool attachToRoot)
        {
            var table = AndroidHost.Resources ?? throw new InvalidOperationException("no resources loaded");
            var file = table.FindFile(resource);
            if (file == null)
            {
                var name = table.NameOf(resource) ?? "0x" + resource.ToString("x");
                throw new global::Android.Views.InflateException("layout resource " + name + " has no file under " + table.ResourceDirectory + "/layout");
            }
            return InflateFile(inflater, file, root, attachToRoot);
        }

        public static View InflateFile(LayoutInflater inflater, string file, ViewGroup root, bool attachToRoot)
        {
            var document = XDocument.Load(file, LoadOptions.SetLineInfo);
            var element = document.Root;
            var source = System.IO.Path.GetFileName(file);
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new global::Android.Views.InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(inflater, element, root, source);
                return root;
            }
            var view = CreateViewFromElement(inflater, element, root, source);
            var attrs = new XmlAttributeSet(element, source);
            if (root != null)
            {
                var layoutParams = global::Android.Views.ViewGroup.LayoutParams.FromAttributes(attrs);
                if (attachToRoot) root.AddView(view, layoutParams);
                else view.LayoutParameters = layoutParams;
            }
            return attachToRoot && root != null ? root : view;
        }

        private static View CreateViewFromElement(LayoutInflater inflater, XElement element, ViewGroup parent, string source)
        {
            var attrs = new XmlAttributeSet(element, source);
            string name = element.Name.LocalName;
            if (name == "view") name = (string)element.Attribute("class") ?? name;
            if (name == "fragment")
            {
                var className = attrs.GetAttributeValue(LayoutAttributes.AndroidNamespace, "name") ?? (string)element.Attribute("class");
                int id = attrs.GetAttributeResourceValue(LayoutAttributes.AndroidNamespace, "id", -1);
                var tag = attrs.GetAttributeValue(LayoutAttributes.AndroidNamespace, "tag");
                var holder = new global::Android.Widget.FrameLayout(inflater.Context) { Id = id };
                holder.LayoutParameters = global::Android.Views.ViewGroup.LayoutParams.FromAttributes(attrs);
                if (FragmentInflater == null) throw new global::Android.Views.InflateException(attrs.PositionDescription + ": <fragment> needs a fragment host");
                FragmentInflater(inflater.Context, className, tag, id, holder);
                return holder;
            }
            var view = CreateView(inflater, name, attrs, parent);
            if (view is global::Android.Views.ViewGroup group) InflateChildren(inflater, element, group, source);
            view.OnFinishInflate();
            return view;
        }

        private static void InflateChildren(LayoutInflater inflater, XElement element, global::Android.Views.ViewGroup parent, string source)
        {
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName;
                if (name == "requestFocus" || name == "tag") continue;
                if (name == "include")
                {
                    var layout = (string)child.Attribute("layout");
                    int id = AndroidHost.Resources.ResolveReference(layout) ?? throw new global::Android.Views.InflateException(source + ": unknown include " + layout);
                    var file = AndroidHost.Resources.FindFile(id) ?? throw new global::Android.Views.InflateException(source + ": no file for " + layout);
                    int before = parent.ChildCount;
                    var included = InflateFile(inflater, file, parent, true);
                    var attrs = new XmlAttributeSet(child, source);
                    int includeId = attrs.GetAttributeResourceValue(LayoutAttributes.AndroidNamespace, "id", -1);
                    if (includeId != -1 && parent.ChildCount == before + 1) parent.GetChildAt(before).Id = includeId;
                    continue;
                }
                var view = CreateViewFromElement(inflater, child, parent, source);
                parent.AddView(view, view.LayoutParameters);
            }
        }

        public static View CreateView(LayoutInflater inflater, string name, IAttributeSet attrs, View parent = null)
        {
            var context = inflater.Context;
            View view = null;
            if (inflater.Factory2 != null) view = inflater.Factory2.OnCreateView(parent, name, context, attrs);
            if (view == null && inflater.Factory != null) view = inflater.Factory.OnCreateView(name, context, attrs);
            if (view == null)
            {
                var type = ResolveViewType(name) ?? throw new global::Android.Views.InflateException((attrs?.PositionDescription ?? "") + ": Error inflating class " + name);
                view = Construct(type, context, attrs);
            }
            inflater.ViewCreated?.Invoke(view, attrs);
            return view;
        }

        public static View Construct(Type type, Context context, IAttributeSet attrs)
        {
            try
            {
                var withAttrs = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
                if (withAttrs != null) return (View)withAttrs.Invoke(new object[] { context, attrs });
                var plain = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context) }, null);
                if (plain != null) return (View)plain.Invoke(new object[] { context });
            }
            catch (TargetInvocationException ex)
            {
                throw new global::Android.Views.InflateException((attrs?.PositionDescription ?? "") + ": Error inflating class " + type.FullName + ": " + ex.InnerException?.Message, ex.InnerException);
            }
            throw new global::Android.Views.InflateException((attrs?.PositionDescription ?? "") + ": " + type.FullName + " has no (Context, IAttributeSet) constructor");
        }

        public static Type ResolveViewType(string name)
        {
            lock (TypeCache)
            {
                if (TypeCache.TryGetValue(name, out var cached)) return cached;
            }
            Type type = ExtraTypeResolver?.Invoke(name);
            if (type == null)
            {
                if (!name.Contains("."))
                {
                    foreach (var prefix in FrameworkPrefixes)
                    {
                        type = FindType(prefix + name);
                        if (type != null) break;
                    }
                }
                else
                {
                    type = FindType(name) ?? FindType(JavaToDotNet(name));
                }
            }
            if (type != null && !typeof(View).IsAssignableFrom(type)) type = null;
            lock (TypeCache)
            {
                TypeCache[name] = type;
            }
            return type;
        }

        /// <summary>android.support.v7.widget.Toolbar -> Android.Support.V7.Widget.Toolbar</summary>
        private static string JavaToDotNet(string name)
        {
            var parts = name.Split('.');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (parts[i].Length > 0) parts[i] = char.ToUpperInvariant(parts[i][0]) + parts[i].Substring(1);
            }
            return string.Join(".", parts);
        }

        public static Type FindType(string fullName)
        {
            foreach (var assembly in AppDomainAssemblies())
            {
                var type = assembly.GetType(fullName, false, false);
                if (type != null) return type;
            }
            foreach (var assembly in AppDomainAssemblies())
            {
                var type = assembly.GetType(fullName, false, true);
                if (type != null) return type;
            }
            return null;
        }

        private static IEnumerable<Assembly> AppDomainAssemblies()
        {
            var seen = new HashSet<Assembly>();
            foreach (var assembly in Manifest.Assemblies)
            {
                if (seen.Add(assembly)) yield return assembly;
            }
            if (seen.Add(typeof(LayoutReader).Assembly)) yield return typeof(LayoutReader).Assembly;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic || !seen.Add(assembly)) continue;
                yield return assembly;
            }
        }
    }
}
