namespace Nokia.InAppAnalytics.Internal.Serialization.Binary.Implementation
{
    using System;
    using System.IO;

    using Nokia.InAppAnalytics.Internal.Exceptions;
    using Nokia.InAppAnalytics.Internal.Serialization.Binary.Interfaces;

    /// <summary>
    /// Helper and convenience methods for the serialization and deserialization.
    /// </summary>
    internal class BinarySerializationHelpers
    {
        /// <summary>
        /// Determines how serialization handles null values in <see cref="MapTypeTag"/>.
        /// </summary>
        public enum ValueValidation
        {
            /// <summary>
            /// Allow null values for the value.
            /// </summary>
            AllowNull = 0,

            /// <summary>
            /// Fail when encountering null values.
            /// </summary>
            DisallowNull = 1,

            /// <summary>
            /// Ignore null values.
            /// </summary>
            IgnoreNull = 2
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="BinarySerializationHelpers"/> class.
        /// </summary>
        /// <param name="header">The header serializer that this helper uses.</param>
        public BinarySerializationHelpers(IBinarySerializerHeader header)
        {
            this.Header = header;
        }

        public IBinarySerializerHeader Header { get; private set; }

        /// <summary>
        /// Map the type by identifier.
        /// </summary>
        /// <param name="tagId">The tag id for normal casts, the negative tag id for nullable values.</param>
        /// <returns>The <see cref="Type"/>.</returns>
        public Type MapTypeByTag(Int16 tagId)
        {
            return this.Header.GetTypeByTag(tagId);
        }

        /// <summary>
        /// Maps the <paramref name="type"/> to an identifier without disallowing null values.
        /// </summary>
        /// <param name="type">The type to map.</param>
        /// <returns>The mapped identifier.</returns>
        /// <remarks>Useful for standard objects that cannot know if the value is likely to be null at runtime.</remarks>
        public Int16 MapTypeTag(Type type)
        {
            // IgnoreNull never negates the tag and never throws for the null value passed here.
            return this.MapTypeTag(type, null, ValueValidation.IgnoreNull);
        }

        /// <summary>
        /// Map the type to the type tag.
        /// </summary>
        /// <param name="type">The type to map.</param>
        /// <param name="value">The value that will act for validation depending on the <paramref name="validation"/> parameter.</param>
        /// <param name="validation">Determines how null values are handled <see cref="ValueValidation"/>.</param>
        /// <returns>The tag or a negative value to indicate a NULL type, unless <paramref name="validation"/> is <see cref="ValueValidation.IgnoreNull"/>.</returns>
        public Int16 MapTypeTag(Type type, object value, ValueValidation validation = ValueValidation.DisallowNull)
        {
            if (null == type)
            {
                throw new SerializationArgumentNullException("type");
            }

            // Under DisallowNull, the default, a null value is rejected before the tag lookup.
            if (null == value && validation == ValueValidation.DisallowNull)
            {
                throw new SerializationArgumentNullException("value");
            }

            Int16 tag = this.Header.GetTypeTag(type);

            // Under AllowNull, a null value is marked by negating the tag. For example, tag 7
            // becomes -7, and readers pass the negative id back to MapTypeByTag.
            if (null == value && (ValueValidation.AllowNull == validation))
            {
                // Negating tag 0 still gives 0, so tag 0 cannot carry the null marker.
                tag = Convert.ToInt16(-tag);
            }

            return tag;
        }

        /// <summary>
        /// Maps the property name to tag.
        /// </summary>
        /// <param name="tagId">The tag id.</param>
        /// <returns>The property name or null if unmapable.</returns>
        public string MapPropertyNameByTag(Int16 tagId)
        {
            return this.Header.GetPropertyNameByTag(tagId);
        }

        /// <summary>
        /// Maps the property name to an identifier.
        /// </summary>
        /// <param name="propertyName">The peroperty name.</param>
        /// <returns>The mapped tag or 0 if unmapable.</returns>
        public Int16 MapPropertyNameTag(string propertyName)
        {
            if (String.IsNullOrEmpty(propertyName))
            {
                // An empty name is rejected the same way as a null one.
                throw new SerializationArgumentNullException("type");
            }

            return this.Header.GetPropertyNameTag(propertyName);
        }

        /// <summary>
        /// Serialize the primitive <paramref name="value"/> into the <paramref name="writer"/>.
        /// </summary>
        /// <param name="writer">The location where the <paramref name="value"/> is written to.</param>
        /// <param name="value">The primitive <paramref name="value"/> to write.</param>
        public static void WritePrimitive(BinaryWriter writer, object value)
        {
            if (null == writer)
            {
                throw new SerializationArgumentNullException("writer");
            }
            else if (null == value)
            {
                throw new SerializationArgumentNullException("value");
            }

            Type type = value.GetType();
            if (typeof(string) == type)
            {
                writer.Write(value.ToString());
            }

            if (typeof(DateTime) == type)
            {
                // DateTime is stored as its 64-bit Ticks only, so the Kind is not kept.
                // ReadPrimative rebuilds it with an unspecified Kind.
                writer.Write(((DateTime)value).Ticks);
                return;
            }

            if (typeof(bool) == type)
            {
                writer.Write((bool)value);
                return;
            }

            if (typeof(Int32) == type)
            {
                writer.Write((Int32)value);
                return;
            }

            if (typeof(UInt32) == type)
            {
                writer.Write((UInt32)value);
                return;
            }

            if (typeof(Int16) == type)
            {
                writer.Write((Int16)value);
                return;
            }

            if (typeof(UInt16) == type)
            {
                writer.Write((UInt16)value);
                return;
            }

            if (typeof(Int64) == type)
            {
                writer.Write((Int64)value);
                return;
            }

            if (typeof(UInt64) == type)
            {
                writer.Write((UInt64)value);
                return;
            }

            if (typeof(sbyte) == type)
            {
                writer.Write((sbyte)value);
                return;
            }

            if (typeof(byte) == type)
            {
                writer.Write((byte)value);
                return;
            }

            if (typeof(double) == type)
            {
                writer.Write((double)value);
                return;
            }

            if (typeof(float) == type)
            {
                // Floats are widened and stored as an 8-byte double. The reader narrows them back
                // to float.
                writer.Write(Convert.ToDouble(value));
                return;
            }
        }

        /// <summary>
        /// Reads the primative value at the current point of the ,<see cref="BinaryReader"/> <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns>Object representing the primitive value.</returns>
        public static object ReadPrimative(BinaryReader reader, Type type)
        {
            if (null == reader)
            {
                throw new SerializationArgumentNullException("reader");
            }

            if (null == type)
            {
                throw new SerializationArgumentNullException("type");
            }

            // because we are using the primitive type on the writer side we want to convert from nullable types to 
            // underlying types
            type = Nullable.GetUnderlyingType(type) ?? type;

            // the order is arbitrary, could be optimized
            if (typeof(string) == type)
            {
                return reader.ReadString();
            }

            if (typeof(DateTime) == type)
            {
                var ticks = reader.ReadInt64();
                return new DateTime(ticks);
            }

            if (typeof(bool) == type)
            {
                return reader.ReadBoolean();
            }

            if (typeof(Int32) == type)
            {
                return reader.ReadInt32();
            }

            if (typeof(UInt32) == type)
            {
                return reader.ReadUInt32();
            }

            if (typeof(Int16) == type)
            {
                return reader.ReadInt16();
            }

            if (typeof(UInt16) == type)
            {
                return reader.ReadUInt16();
            }

            if (typeof(Int64) == type)
            {
                return reader.ReadInt64();
            }

            if (typeof(UInt64) == type)
            {
                return reader.ReadUInt64();
            }

            if (typeof(sbyte) == type)
            {
                return reader.ReadSByte();
            }

            if (typeof(byte) == type)
            {
                return reader.ReadByte();
            }

            if (typeof(double) == type)
            {
                return reader.ReadDouble();
            }

            if (typeof(float) == type)
            {
                // Mirrors WritePrimitive: the 8 bytes are read as a double and then narrowed.
                return (float)reader.ReadDouble();
            }

            // Types not listed here return null and read no bytes from the stream.
            return null;
        }
    }
}
