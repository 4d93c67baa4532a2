// Stand-in for Polenter.Serialization.SharpSerializer (SharpSerializer library): a binary object-graph
// serialiser. Format of its own: every non-null value carries its runtime type name, so interfaces, base
// classes and object-typed members read back as the types written; repeated references are written once.
namespace Polenter.Serialization
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using Polenter.Serialization.Advanced;
    using Polenter.Serialization.Serializing;
    using TypeInfo = Polenter.Serialization.Serializing.TypeInfo;

    public sealed class SharpSerializer
    {
        private const string Header = "SSB1";
        private const byte NullTag = 0;
        private const byte ValueTag = 1;
        private const byte ReferenceTag = 2;

        private readonly PropertyProvider propertyProvider = new PropertyProvider();

        public SharpSerializer(SharpSerializerBinarySettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            Settings = settings;
        }

        public SharpSerializerBinarySettings Settings { get; private set; }

        public void Serialize(object data, Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            var writer = new BinaryWriter(stream, Encoding.UTF8, true);
            writer.Write(Header);
            WriteValue(writer, data, new Dictionary<object, int>(ReferenceEqualityComparer.Instance));
            writer.Flush();
        }

        public object Deserialize(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
            {
                if (reader.ReadString() != Header)
                {
                    throw new InvalidDataException("The stream does not hold data written by SharpSerializer.");
                }

                return ReadValue(reader, new List<object>());
            }
        }

        private static string TypeName(Type type)
        {
            return type.AssemblyQualifiedName;
        }

        private static Type ResolveType(string name)
        {
            var type = Type.GetType(name, false);
            if (type == null)
            {
                throw new InvalidDataException("Unknown type in serialised data: " + name);
            }

            return type;
        }

        private void WriteValue(BinaryWriter writer, object value, Dictionary<object, int> references)
        {
            if (value == null)
            {
                writer.Write(NullTag);
                return;
            }

            var type = value.GetType();
            var info = TypeInfo.GetTypeInfo(type);
            if (!type.IsValueType && !(value is string))
            {
                int id;
                if (references.TryGetValue(value, out id))
                {
                    writer.Write(ReferenceTag);
                    writer.Write(id);
                    return;
                }

                references.Add(value, references.Count);
            }

            writer.Write(ValueTag);
            writer.Write(TypeName(type));

            if (info.IsSimple)
            {
                WriteSimple(writer, value, type);
            }
            else if (info.IsArray || info.IsList || info.IsCollection)
            {
                var items = new List<object>();
                foreach (var item in (IEnumerable)value)
                {
                    items.Add(item);
                }

                writer.Write(items.Count);
                foreach (var item in items)
                {
                    WriteValue(writer, item, references);
                }
            }
            else if (info.IsDictionary)
            {
                var dictionary = (IDictionary)value;
                writer.Write(dictionary.Count);
                foreach (DictionaryEntry entry in dictionary)
                {
                    WriteValue(writer, entry.Key, references);
                    WriteValue(writer, entry.Value, references);
                }
            }
            else
            {
                var properties = propertyProvider.GetProperties(info);
                writer.Write(properties.Count);
                foreach (var property in properties)
                {
                    writer.Write(property.Name);
                    WriteValue(writer, property.GetValue(value, null), references);
                }
            }
        }

        private static void WriteSimple(BinaryWriter writer, object value, Type type)
        {
            if (type.IsEnum)
            {
                writer.Write(Convert.ToInt64(value));
                return;
            }

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: writer.Write((bool)value); return;
                case TypeCode.Byte: writer.Write((byte)value); return;
                case TypeCode.SByte: writer.Write((sbyte)value); return;
                case TypeCode.Char: writer.Write((char)value); return;
                case TypeCode.Int16: writer.Write((short)value); return;
                case TypeCode.UInt16: writer.Write((ushort)value); return;
                case TypeCode.Int32: writer.Write((int)value); return;
                case TypeCode.UInt32: writer.Write((uint)value); return;
                case TypeCode.Int64: writer.Write((long)value); return;
                case TypeCode.UInt64: writer.Write((ulong)value); return;
                case TypeCode.Single: writer.Write((float)value); return;
                case TypeCode.Double: writer.Write((double)value); return;
                case TypeCode.Decimal: writer.Write((decimal)value); return;
                case TypeCode.String: writer.Write((string)value); return;
                case TypeCode.DateTime: writer.Write(((DateTime)value).ToBinary()); return;
            }

            if (value is DateTimeOffset)
            {
                var offset = (DateTimeOffset)value;
                writer.Write(offset.Ticks);
                writer.Write(offset.Offset.Ticks);
            }
            else if (value is TimeSpan)
            {
                writer.Write(((TimeSpan)value).Ticks);
            }
            else if (value is Guid)
            {
                writer.Write(((Guid)value).ToByteArray());
            }
            else if (value is Uri)
            {
                writer.Write(((Uri)value).OriginalString);
            }
            else
            {
                var bytes = (byte[])value;
                writer.Write(bytes.Length);
                writer.Write(bytes);
            }
        }

        private object ReadValue(BinaryReader reader, List<object> references)
        {
            var tag = reader.ReadByte();
            if (tag == NullTag)
            {
                return null;
            }

            if (tag == ReferenceTag)
            {
                return references[reader.ReadInt32()];
            }

            if (tag != ValueTag)
            {
                throw new InvalidDataException("Corrupt serialised data.");
            }

            var type = ResolveType(reader.ReadString());
            var info = TypeInfo.GetTypeInfo(type);

            if (info.IsSimple)
            {
                var simple = ReadSimple(reader, type);
                if (!type.IsValueType && !(simple is string))
                {
                    references.Add(simple);
                }

                return simple;
            }

            if (info.IsArray)
            {
                var count = reader.ReadInt32();
                var array = Array.CreateInstance(info.ElementType, count);
                references.Add(array);
                for (var i = 0; i < count; i++)
                {
                    array.SetValue(ReadValue(reader, references), i);
                }

                return array;
            }

            var instance = Create(type);
            if (!type.IsValueType)
            {
                references.Add(instance);
            }

            if (info.IsList)
            {
                var list = (IList)instance;
                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    list.Add(ReadValue(reader, references));
                }
            }
            else if (info.IsCollection)
            {
                var add = type.GetMethod("Add", new[] { info.ElementType });
                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    add.Invoke(instance, new[] { ReadValue(reader, references) });
                }
            }
            else if (info.IsDictionary)
            {
                var dictionary = (IDictionary)instance;
                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var key = ReadValue(reader, references);
                    dictionary[key] = ReadValue(reader, references);
                }
            }
            else
            {
                var properties = propertyProvider.GetProperties(info);
                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var name = reader.ReadString();
                    var value = ReadValue(reader, references);
                    foreach (var property in properties)
                    {
                        if (property.Name == name)
                        {
                            property.SetValue(instance, value, null);
                            break;
                        }
                    }
                }
            }

            return instance;
        }

        private static object Create(Type type)
        {
            var constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (constructor != null)
            {
                return constructor.Invoke(null);
            }

            return type.IsValueType ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
        }

        private static object ReadSimple(BinaryReader reader, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.ToObject(type, reader.ReadInt64());
            }

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return reader.ReadBoolean();
                case TypeCode.Byte: return reader.ReadByte();
                case TypeCode.SByte: return reader.ReadSByte();
                case TypeCode.Char: return reader.ReadChar();
                case TypeCode.Int16: return reader.ReadInt16();
                case TypeCode.UInt16: return reader.ReadUInt16();
                case TypeCode.Int32: return reader.ReadInt32();
                case TypeCode.UInt32: return reader.ReadUInt32();
                case TypeCode.Int64: return reader.ReadInt64();
                case TypeCode.UInt64: return reader.ReadUInt64();
                case TypeCode.Single: return reader.ReadSingle();
                case TypeCode.Double: return reader.ReadDouble();
                case TypeCode.Decimal: return reader.ReadDecimal();
                case TypeCode.String: return reader.ReadString();
                case TypeCode.DateTime: return DateTime.FromBinary(reader.ReadInt64());
            }

            if (type == typeof(DateTimeOffset))
            {
                var ticks = reader.ReadInt64();
                return new DateTimeOffset(ticks, new TimeSpan(reader.ReadInt64()));
            }

            if (type == typeof(TimeSpan))
            {
                return new TimeSpan(reader.ReadInt64());
            }

            if (type == typeof(Guid))
            {
                return new Guid(reader.ReadBytes(16));
            }

            if (type == typeof(Uri))
            {
                return new Uri(reader.ReadString(), UriKind.RelativeOrAbsolute);
            }

            return reader.ReadBytes(reader.ReadInt32());
        }
    }
}
