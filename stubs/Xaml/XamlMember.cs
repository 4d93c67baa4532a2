// Stand-in support: the member a XAML attribute or property element assigns (plain or attached property).
using System;
using System.Reflection;

namespace StandIn.Xaml
{
    public sealed class XamlMember
    {
        public XamlMember(object target, string name, PropertyInfo property, Type ownerType, Type valueType)
        {
            Target = target;
            Name = name;
            Property = property;
            OwnerType = ownerType;
            ValueType = valueType ?? typeof(object);
        }

        /// <summary>The object whose member is set.</summary>
        public object Target { get; }

        /// <summary>Member name without owner ("Row" for Grid.Row).</summary>
        public string Name { get; }

        /// <summary>The CLR property, or null (attached or host-only members).</summary>
        public PropertyInfo Property { get; }

        /// <summary>Owner type of an attached member (Grid for Grid.Row), else null.</summary>
        public Type OwnerType { get; }

        public bool IsAttached => OwnerType != null;

        /// <summary>The type a value is converted to.</summary>
        public Type ValueType { get; }

        public override string ToString() => (OwnerType != null ? OwnerType.Name + "." : "") + Name;
    }
}
