// Part of the LINQ to SQL stand-in (no counterpart on the phone): the mapping of one table (a [Table] class with its
// [InheritanceMapping] subclasses), read from the attributes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Microsoft.Phone.Data.Linq.Mapping;

namespace StandIn.DataLinq
{
    internal sealed class EntityMeta
    {
        private static readonly ConcurrentDictionary<Type, EntityMeta> Cache = new ConcurrentDictionary<Type, EntityMeta>();

        private readonly List<InheritanceMappingAttribute> _inheritance;
        private readonly List<AssociationMeta> _associations = new List<AssociationMeta>();

        private EntityMeta(Type root)
        {
            RootType = root;
            var table = root.GetCustomAttribute<TableAttribute>(false);
            TableName = table != null && !string.IsNullOrEmpty(table.Name) ? table.Name : root.Name;
            _inheritance = root.GetCustomAttributes<InheritanceMappingAttribute>(false).ToList();
            Indexes = root.GetCustomAttributes<IndexAttribute>(false).ToList();

            var types = new List<Type> { root };
            foreach (var mapping in _inheritance)
            {
                for (var t = mapping.Type; t != null && t != root && !types.Contains(t); t = t.BaseType)
                {
                    types.Add(t);
                }
            }

            // Columns declared on the root's own base classes (e.g. a common entity base) belong to the table too.
            for (var t = root.BaseType; t != null && t != typeof(object); t = t.BaseType)
            {
                types.Add(t);
            }

            Types = types;
            var columns = new List<ColumnMeta>();
            foreach (var type in types)
            {
                const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (var member in type.GetFields(Flags).Cast<MemberInfo>().Concat(type.GetProperties(Flags)))
                {
                    var column = member.GetCustomAttribute<ColumnAttribute>(false);
                    if (column != null && columns.All(c => c.Name != (column.Name ?? member.Name)))
                    {
                        columns.Add(new ColumnMeta(member, column));
                    }

                    var association = member.GetCustomAttribute<AssociationAttribute>(false);
                    if (association != null)
                    {
                        _associations.Add(new AssociationMeta(member, association));
                    }
                }
            }

            Columns = columns;
            Keys = columns.Where(c => c.IsPrimaryKey).ToArray();
            if (Keys.Length == 0)
            {
                throw new InvalidOperationException(string.Format("Table {0} has no primary key column.", TableName));
            }

            Version = columns.FirstOrDefault(c => c.IsVersion);
            Discriminator = columns.FirstOrDefault(c => c.IsDiscriminator);
        }

        public Type RootType { get; private set; }

        public string TableName { get; private set; }

        public IList<Type> Types { get; private set; }

        public IList<ColumnMeta> Columns { get; private set; }

        public ColumnMeta[] Keys { get; private set; }

        public ColumnMeta Version { get; private set; }

        public ColumnMeta Discriminator { get; private set; }

        public IList<IndexAttribute> Indexes { get; private set; }

        public string QuotedTable
        {
            get { return "\"" + TableName + "\""; }
        }

        public static EntityMeta For(Type type)
        {
            return Cache.GetOrAdd(FindRoot(type), t => new EntityMeta(t));
        }

        public static Type FindRoot(Type type)
        {
            Type root = null;
            for (var t = type; t != null; t = t.BaseType)
            {
                if (t.GetCustomAttribute<TableAttribute>(false) != null)
                {
                    root = t;
                }
            }

            if (root == null)
            {
                throw new InvalidOperationException(string.Format("Type {0} is not mapped as a table.", type.FullName));
            }

            return root;
        }

        public ColumnMeta Column(string memberOrColumnName)
        {
            return Columns.FirstOrDefault(c => c.Member.Name == memberOrColumnName)
                ?? Columns.FirstOrDefault(c => c.Name == memberOrColumnName);
        }

        public IEnumerable<AssociationMeta> AssociationsOf(object entity)
        {
            return _associations.Where(a => a.DeclaringType.IsInstanceOfType(entity));
        }

        public Type TypeFor(object storedDiscriminator)
        {
            if (Discriminator == null || _inheritance.Count == 0)
            {
                return RootType;
            }

            var value = ValueConverter.FromDb(storedDiscriminator, Discriminator.ClrType);
            foreach (var mapping in _inheritance)
            {
                if (Equals(CodeValue(mapping.Code), value))
                {
                    return mapping.Type;
                }
            }

            var fallback = _inheritance.FirstOrDefault(m => m.IsDefault);
            return fallback != null ? fallback.Type : RootType;
        }

        /// <summary>The discriminator value of an entity type, or null when the type has no mapping.</summary>
        public object DiscriminatorFor(Type type)
        {
            var mapping = _inheritance.FirstOrDefault(m => m.Type == type);
            return mapping == null ? null : CodeValue(mapping.Code);
        }

        private object CodeValue(object code)
        {
            var target = ValueConverter.Underlying(Discriminator.ClrType);
            if (code == null || target.IsInstanceOfType(code))
            {
                return code;
            }

            if (target.IsEnum)
            {
                return code is string ? Enum.Parse(target, (string)code) : Enum.ToObject(target, code);
            }

            return Convert.ChangeType(code, target, CultureInfo.InvariantCulture);
        }

        public string CreateTableSql()
        {
            var inlineKey = Keys.Length == 1;
            var parts = Columns.Select(c => c.Declaration(inlineKey && c.IsPrimaryKey, c.DeclaringType.IsAssignableFrom(RootType))).ToList();
            if (!inlineKey)
            {
                parts.Add("PRIMARY KEY (" + string.Join(", ", Keys.Select(k => "\"" + k.Name + "\"")) + ")");
            }

            return "CREATE TABLE IF NOT EXISTS " + QuotedTable + " (" + string.Join(", ", parts) + ")";
        }

        public IEnumerable<string> CreateIndexSql()
        {
            var i = 0;
            foreach (var index in Indexes)
            {
                yield return CreateIndexSql(index, index.Name ?? TableName + "_Index" + (i++).ToString(CultureInfo.InvariantCulture));
            }
        }

        public string CreateIndexSql(IndexAttribute index, string name)
        {
            var columns = (index.Columns ?? string.Empty).Split(',')
                .Select(c => c.Trim())
                .Where(c => c.Length > 0)
                .Select(c =>
                {
                    var words = c.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    var column = Column(words[0]);
                    return "\"" + (column != null ? column.Name : words[0]) + "\"" + (words.Length > 1 ? " " + words[1].ToUpperInvariant() : string.Empty);
                });
            return "CREATE " + (index.IsUnique ? "UNIQUE " : string.Empty) + "INDEX IF NOT EXISTS \"" + name + "\" ON " + QuotedTable + " (" + string.Join(", ", columns) + ")";
        }
    }
}
