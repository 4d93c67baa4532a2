// Part of the LINQ to SQL stand-in (no counterpart on the phone): an [Association] member whose storage is an
// EntitySet<T> (the "many" side, loaded on first use).
using System;
using System.Data.Linq.Mapping;
using System.Reflection;

namespace StandIn.DataLinq
{
    internal sealed class AssociationMeta
    {
        internal AssociationMeta(MemberInfo member, AssociationAttribute attribute)
        {
            Member = member;
            DeclaringType = member.DeclaringType;
            StorageField = ColumnMeta.FindField(member.DeclaringType, attribute.Storage ?? member.Name);
            var storageType = StorageField != null ? StorageField.FieldType : null;
            if (storageType == null || !storageType.IsGenericType)
            {
                throw new InvalidOperationException(string.Format("Association {0}.{1}: storage must be an EntitySet<T> field.", DeclaringType.Name, member.Name));
            }

            OtherType = storageType.GetGenericArguments()[0];
            ThisKey = attribute.ThisKey;
            OtherKey = attribute.OtherKey;
        }

        public MemberInfo Member { get; private set; }

        public Type DeclaringType { get; private set; }

        public FieldInfo StorageField { get; private set; }

        public Type OtherType { get; private set; }

        public string ThisKey { get; private set; }

        public string OtherKey { get; private set; }

        public IDeferredEntitySet GetSet(object entity)
        {
            return StorageField.GetValue(entity) as IDeferredEntitySet;
        }
    }
}
