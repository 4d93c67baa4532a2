// Part of the LINQ to SQL stand-in (no counterpart on the phone): one mapped column of an entity hierarchy.
using System;
using System.Data.Linq.Mapping;
using System.Reflection;

namespace StandIn.DataLinq
{
    internal sealed class ColumnMeta
    {
        private readonly MemberInfo _storage;

        internal ColumnMeta(MemberInfo member, ColumnAttribute attribute)
        {
            Member = member;
            Attribute = attribute;
            Name = attribute.Name ?? member.Name;
            DeclaringType = member.DeclaringType;
            ClrType = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
            _storage = member;
            if (!string.IsNullOrEmpty(attribute.Storage))
            {
                var field = FindField(member.DeclaringType, attribute.Storage);
                if (field != null)
                {
                    _storage = field;
                }
            }
            else if (member is PropertyInfo && ((PropertyInfo)member).GetSetMethod(true) == null)
            {
                throw new InvalidOperationException(string.Format("Column member {0}.{1} has no setter and no Storage.", member.DeclaringType.Name, member.Name));
            }
        }

        public MemberInfo Member { get; private set; }

        public ColumnAttribute Attribute { get; private set; }

        public string Name { get; private set; }

        public Type DeclaringType { get; private set; }

        public Type ClrType { get; private set; }

        public bool IsPrimaryKey
        {
            get { return Attribute.IsPrimaryKey; }
        }

        public bool IsDbGenerated
        {
            get { return Attribute.IsDbGenerated; }
        }

        public bool IsVersion
        {
            get { return Attribute.IsVersion; }
        }

        public bool IsDiscriminator
        {
            get { return Attribute.IsDiscriminator; }
        }

        public bool AppliesTo(object entity)
        {
            return DeclaringType.IsInstanceOfType(entity);
        }

        public object GetValue(object entity)
        {
            if (!AppliesTo(entity))
            {
                return null;
            }

            var field = _storage as FieldInfo;
            return field != null ? field.GetValue(entity) : ((PropertyInfo)_storage).GetValue(entity, null);
        }

        public void SetValue(object entity, object value)
        {
            if (!AppliesTo(entity))
            {
                return;
            }

            var field = _storage as FieldInfo;
            if (field != null)
            {
                field.SetValue(entity, value);
            }
            else
            {
                ((PropertyInfo)_storage).SetValue(entity, value, null);
            }
        }

        /// <summary>The column's SQLite declaration, e.g. <c>"Name" TEXT NOT NULL</c>.</summary>
        public string Declaration(bool inlineKey, bool constraints = true)
        {
            var sql = "\"" + Name + "\" " + ValueConverter.SqlType(ClrType);
            if (inlineKey)
            {
                sql += " PRIMARY KEY" + (IsDbGenerated ? " AUTOINCREMENT" : string.Empty);
            }
            else if (constraints && !Attribute.CanBeNull && !ClrType.IsValueType)
            {
                sql += " NOT NULL";
            }

            return sql;
        }

        internal static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return field;
                }
            }

            return null;
        }
    }
}
