/*
 * Maps types and property names to short tags and writes or reads single primitive values, for the
 * binary serializers. All tag lookups go to the header passed to the constructor, so its tag table
 * is the shared state between writing and reading. WritePrimitive and ReadPrimative are a pair: a
 * value written for a given type must be read back with that same type, since nothing in the
 * stream records which type was written.
 */
using Nokia.Analytics.Internal.Exceptions;
using Nokia.Analytics.Internal.Serialization.Binary.Interfaces;
using System;
using System.IO;

namespace Nokia.Analytics.Internal.Serialization.Binary.Implementation
{
    /// <summary>
    /// A number of commonly used serialization helper funtions for the basic serializers
    /// </summary>
    internal class BinarySerializationHelpers
    {
        /// <summary>
        /// Chooses how MapTypeTag treats a null value: AllowNull marks it with a negated tag,
        /// DisallowNull throws, and IgnoreNull returns the plain tag.
        /// </summary>
        public enum ValueValidation
        {
            AllowNull,
            DisallowNull,
            IgnoreNull
        };

        #region Instance Constructors

        /// <summary>
        /// Every tag mapping goes through this header, so tags written with one header only read
        /// back through a header holding the same table.
        /// </summary>
        public BinarySerializationHelpers(IBinarySerializerHeader header)
        {
            Header = header;
        }

        #endregion

        #region Tag Mapping functions

        public Type MapTypeByTag(short tagId)
        {
            return Header.GetTypeByTag(tagId);
        }

        public short MapTypeTag(Type type)
        {
            // Passing a null value with IgnoreNull skips the null check, so this overload always
            // returns the plain, non-negated tag.
            return MapTypeTag(type, null, ValueValidation.IgnoreNull);
        }

        /// <summary>
        /// The default is DisallowNull, so calling with only a type and a null value throws rather
        /// than producing a negative tag.
        /// </summary>
        public short MapTypeTag(Type type, object value, ValueValidation validation = ValueValidation.DisallowNull)
        {
            if (type == null)
            {
                throw new SerializationArgumentNullException("type");
            }
            if (value == null && validation == ValueValidation.DisallowNull)
            {
                throw new SerializationArgumentNullException("value");
            }

            short tagVal = Header.GetTypeTag(type);

            // special case where a NULL value is written - we will return a negative tag for the type

            if (value == null && validation == ValueValidation.AllowNull)
            {
                // Example: a type whose tag is 5, written with a null value, yields -5. The
                // absolute value still gives the type, and the sign marks the null.
                tagVal = Convert.ToInt16(-tagVal);
            }

            return tagVal;
        }

        public string MapPropertyNameByTag(short tagId)
        {
            return Header.GetPropertyNameByTag(tagId);
        }

        public short MapPropertyNameTag(string propertyName)
        {
            // Null and empty names both throw before the header is consulted.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new SerializationArgumentNullException("type");
            }

            return Header.GetPropertyNameTag(propertyName);
        }

        #endregion
        #region Value helper

        public Nokia.Analytics.Internal.Serialization.Binary.Interfaces.IBinarySerializerHeader Header { get; private set; }

        /// <summary>
        /// Writes the value in the layout ReadPrimative expects for the same type. A runtime type
        /// that is not listed below writes nothing at all.
        /// </summary>
        public static void WritePrimitive(BinaryWriter writer, object value)
        {
            if (writer == null)
            {
                throw new SerializationArgumentNullException("writer");
            }
            if (value == null)
            {
                throw new SerializationArgumentNullException("value");
            }

            Type type = value.GetType();

            if (type == typeof(string))
            {
                writer.Write(value.ToString());
            }

            if (type == typeof(DateTime))
            {
                // Only the Ticks value goes out as an Int64, so the DateTime Kind is lost;
                // ReadPrimative rebuilds the value with new DateTime(ticks), which has Unspecified
                // kind.
                writer.Write(((DateTime)value).Ticks);
            }
            else if (type == typeof(Boolean))
            {
                writer.Write((Boolean)value);
            }
            else if (type == typeof(int))
            {
                writer.Write((int)value);
            }
            else if (type == typeof(uint))
            {
                writer.Write((uint)value);
            }
            else if (type == typeof(short))
            {
                writer.Write((short)value);
            }
            else if (type == typeof(ushort))
            {
                writer.Write((ushort)value);
            }
            else if (type == typeof(long))
            {
                writer.Write((long)value);
            }
            else if (type == typeof(ulong))
            {
                writer.Write((ulong)value);
            }
            else if (type == typeof(sbyte))
            {
                writer.Write((sbyte)value);
            }
            else if (type == typeof(byte))
            {
                writer.Write((byte)value);
            }
            else if (type == typeof(Double))
            {
                writer.Write((Double)value);

            } else if ( type == typeof(Single))
            {
                // A Single is widened and stored as an 8-byte double. ReadPrimative reads a double
                // for float and narrows it back, so both sides must agree on this width.
                writer.Write(Convert.ToDouble(value));
            }
        }

        public static object ReadPrimative(BinaryReader reader, Type type)
        {
            if (reader == null)
            {
                throw new SerializationArgumentNullException("reader");
            }
            if (type == null)
            {
                throw new SerializationArgumentNullException("type");
            }

            // Nullable types are unwrapped first, so a property typed int? reads the same four
            // bytes as int.
            type = Nullable.GetUnderlyingType(type) ?? type;

            if (type == typeof(string))
            {
                return reader.ReadString();
            }
            if (type == typeof(DateTime))
            {
                long ticks = reader.ReadInt64();
                return new DateTime(ticks);
            }
            if (type == typeof(bool))
            {
                return reader.ReadBoolean();
            }
            if (type == typeof(int))
            {
                return reader.ReadInt32();
            }
            if (type == typeof(uint))
            {
                return reader.ReadUInt32();
            }
            if (type == typeof(short))
            {
                return reader.ReadInt16();
            }
            if (type == typeof(ushort))
            {
                return reader.ReadUInt16();
            }
            if (type == typeof(long))
            {
                return reader.ReadInt64();
            }
            if (type == typeof(ulong))
            {
                return reader.ReadUInt64();
            }
            if (type == typeof(sbyte))
            {
                return reader.ReadSByte();
            }
            if (type == typeof(byte))
            {
                return reader.ReadByte();
            }
            if (type == typeof(double))
            {
                return reader.ReadDouble();
            }
            if (type == typeof(float))
            {
                return (float)reader.ReadDouble();
            }

            // For any type not listed above, nothing is read from the stream and null is returned,
            // so the reader's position does not move.
            return null;
        }

        #endregion
    }
}
