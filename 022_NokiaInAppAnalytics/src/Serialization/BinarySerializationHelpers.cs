namespace Nokia.InAppAnalytics.Serialization
{
    using System;
    using System.IO;

    /// <summary>
    /// Class to help Binary Serialization tasks
    /// </summary>
    internal class BinarySerializationHelpers
    {
        /// <summary>
        /// Gets the current header on this helper
        /// This is aimed to make all this code independent for the most part
        /// from the underlaying serializers.
        /// </summary>
        public IBinarySerializerHeader Header { get; private set; }

        /// <summary>
        /// Creates new instance of BinarySerializerHelper based
        /// on a header. It serves to encapsulate the operations regarding
        /// tags to simplify and decouple the serializer instances from
        /// BinarySerializer classes
        /// </summary>
        /// <param name="header">The header instance to use as base</param>
        public BinarySerializationHelpers(IBinarySerializerHeader header)
        {
            // Every tag lookup goes through this header. The writer and the reader must use
            // headers with the same tag mappings, or tags resolve to other types and property
            // names.
            this.Header = header;
        }

        /// <summary>
        /// Gets the Type associated with a particular type tag
        /// </summary>
        /// <param name="tagId">The type tag</param>
        /// <returns>The type mapped to the tag</returns>
        public Type MapTypeByTag(short tagId)
        {
            // There is no check here. What an unknown tag returns depends on the header.
            return this.Header.GetTypeByTag(tagId);
        }

        /// <summary>
        /// Gets a tag to compose the stream identificator
        /// </summary>
        /// <param name="type">The type to query for a tag on the serializer's header</param>
        /// <returns>The tag of the type</returns>
        public short MapTypeTag(Type type)
        {
            if (null == type)
            {
                throw new ArgumentNullException("type");
            }

            short id = this.Header.GetTypeTag(type);

            return id;
        }

        /// <summary>
        /// Gets the name for the property with the specified tag
        /// </summary>
        /// <param name="tagId">The property tag</param>
        /// <returns>The property name mapped to the tag</returns>
        public string MapPropertyNameByTag(short tagId)
        {
            return this.Header.GetPropertyNameByTag(tagId);
        }

        /// <summary>
        /// Gets the value composing the stream identificator. It uses
        /// this serializer header to read the corrsponding tag
        /// </summary>
        /// <param name="propertyName">The name of the property which tag we are 'retrieving'</param>
        /// <returns>The tag of the property name</returns>
        public short MapPropertyNameTag(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("type");
            }

            short id = this.Header.GetPropertyNameTag(propertyName);

            return id;
        }

        /// <summary>
        /// Writes a primitive pseudo-reflection value to the steam (must match the expected buuilt-in primitive type)
        /// </summary>
        /// <param name="writer">The stream reference to write to</param>
        /// <param name="value">The value to write - must match the expected type</param>
        public static void WritePrimitive(BinaryWriter writer, object value)
        {
            // The type match is exact, so no subtype or enum matches. A boxed enum has its enum
            // type and is not written.
            if (null == writer)
            {
                throw new ArgumentNullException("writer");
            }

            if (null == value)
            {
                throw new ArgumentNullException("value");
            }

            Type type = value.GetType();

            // No type marker is written. The reader must call ReadPrimative with the same types in
            // the same order, and each branch here must mirror one there.
            if (typeof(string) == type)
            {
                // BinaryWriter prefixes the string with its length, which ReadString relies on.
                writer.Write((string)value);
                return;
            }

            if (typeof(bool) == type)
            {
                writer.Write((bool)value);
                return;
            }

            if (typeof(int) == type)
            {
                writer.Write((int)value);
                return;
            }

            if (typeof(uint) == type)
            {
                writer.Write((uint)value);
                return;
            }

            if (typeof(short) == type)
            {
                writer.Write((short)value);
                return;
            }

            if (typeof(ushort) == type)
            {
                writer.Write((ushort)value);
                return;
            }

            if (typeof(long) == type)
            {
                writer.Write((long)value);
                return;
            }

            if (typeof(ulong) == type)
            {
                writer.Write((ulong)value);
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

            // A float takes 8 bytes rather than 4. Widening float to double and narrowing back is
            // exact, so the value survives the round trip.
            if (typeof(float) == type)
            {
                // Floats are written as doubles
                writer.Write(Convert.ToDouble(value));
                // Any other type, such as decimal, char or DateTime, falls through. Nothing is
                // written and no error is raised.
                return;
            }
        }

        /// <summary>
        /// Reads a primitive value from a stream
        /// </summary>
        /// <param name="reader">The stream to read from</param>
        /// <param name="type">The type of the value to read</param>
        /// <returns>The value read, or null if the type is not a supported primitive</returns>
        public static object ReadPrimative(BinaryReader reader, Type type)
        {
            if (null == reader)
            {
                throw new ArgumentNullException("reader");
            }

            if (null == type)
            {
                throw new ArgumentNullException("type");
            }

            if (typeof(string) == type)
            {
                return reader.ReadString();
            }

            if (typeof(bool) == type)
            {
                return reader.ReadBoolean();
            }

            if (typeof(int) == type)
            {
                return reader.ReadInt32();
            }

            if (typeof(uint) == type)
            {
                return reader.ReadUInt32();
            }

            if (typeof(short) == type)
            {
                return reader.ReadInt16();
            }

            if (typeof(ushort) == type)
            {
                return reader.ReadUInt16();
            }

            if (typeof(long) == type)
            {
                return reader.ReadInt64();
            }

            if (typeof(ulong) == type)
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
                // Reads 8 bytes, because WritePrimitive stores floats as doubles.
                return (float)reader.ReadDouble();
            }

            // Unsupported types consume no bytes, which matches WritePrimitive writing nothing for
            // them.
            return null;
        }
    }
}
