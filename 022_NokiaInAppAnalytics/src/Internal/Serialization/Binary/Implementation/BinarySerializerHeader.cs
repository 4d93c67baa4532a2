namespace Nokia.InAppAnalytics.Internal.Serialization.Binary.Implementation
{
    using System;
    using System.IO;

    using Nokia.InAppAnalytics.Internal.Exceptions;
    using Nokia.InAppAnalytics.Internal.Serialization.Binary.Interfaces;

    /// <summary>
    /// Equipped with a binary header implementation to process the header of this type.
    /// </summary>
    [BinaryVersion(1)]
    internal class BinarySerializerHeader : IBinarySerializerHeader
    {
        private long tableSize;

        private BinarySerializerTagManager tagManager;

        public BinarySerializerHeader()
        {
            this.tagManager = new BinarySerializerTagManager();
            this.SerializerVersion = 1;
            this.HeaderVersion = 1;
            // Zero until AppendHeader or ReadHeader sets the real offset.
            this.TableOffset = 0;
            this.tableSize = 0;
        }

        public Int32 Signature { get; set; }

        /// <summary>
        /// Gets the header version.
        /// </summary>
        public Int16 HeaderVersion { get; set; }

        /// <summary>
        /// Gets the version of the serializer.
        /// </summary>
        public Int16 SerializerVersion { get; set; }

        /// <summary>
        /// Gets the offset where the tables are stored.
        /// </summary>
        public long TableOffset { get; set; }

        /// <summary>
        /// Retrieve the tag for the specified type.
        /// </summary>
        /// <param name="type">The type to search for.</param>
        /// <returns>The type tag.</returns>
        /// <exception cref="SerializationTagNotFoundException">The tag could not be identified.</exception>
        public Int16 GetTypeTag(Type type)
        {
            return this.tagManager.GetTypeTag(type);
        }

        /// <summary>
        /// Retrieve the type by tag.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns><see cref="Type"/> matching the tag.</returns>
        /// <exception cref="SerializationTagNotFoundException">The tag could not be identified.</exception>
        public Type GetTypeByTag(Int16 tag)
        {
            return this.tagManager.GetTypeByTag(tag);
        }

        /// <summary>
        /// Retrieve the tag for the specified property name.
        /// </summary>
        /// <param name="propName">The property name to search for.</param>
        /// <returns>The property name tag.</returns>
        /// <exception cref="SerializationTagNotFoundException">The tag could not be identified.</exception>
        public Int16 GetPropertyNameTag(string propName)
        {
            return this.tagManager.GetPropertyNameTag(propName);
        }

        /// <summary>
        /// Retrieve the property name by the tag id.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns>The property name.</returns>
        /// <exception cref="SerializationTagNotFoundException">The tag could not be identified.</exception>
        public string GetPropertyNameByTag(Int16 tag)
        {
            return this.tagManager.GetPropertyNameByTag(tag);
        }

        /// <summary>
        /// Appends the header data to the <paramref name="data"/>.
        /// </summary>
        /// <param name="data">The data to append the header to.</param>
        /// <param name="fileSignature">The file signature as for the current serializer defined as part of the file data.</param>
        public byte[] AppendHeader(byte[] data, Int32 fileSignature)
        {
            // the following arranges the information in the following manner
            // | binary data | tag table | TABLE OFFSET | SERIALIZER VER | HEADER VER | FILE TYPE SIGNATURE |

            MemoryStream datastream = new MemoryStream();
            datastream.Write(data, 0, data.Length);

            BinaryWriter writer = new BinaryWriter(datastream);

            try
            {
                // at the end of the data we need to write the tables, so update the table position
                this.TableOffset = writer.BaseStream.Position = writer.BaseStream.Length;

                // serialize the tables to the end, and update the size (mostly for debugging)
                this.tagManager.Externalize(writer);
                // The table size is kept only in this instance and is never written to the output.
                this.tableSize = writer.BaseStream.Position - this.TableOffset;

                // at the end of the file we need to record where the tag tables are
                writer.Write(this.TableOffset);

                // Write in the serializer version
                writer.Write(this.SerializerVersion);

                // Write in the header version
                writer.Write(this.HeaderVersion);

                // Write in a file signature
                writer.Write(fileSignature);

                // ToArray copies the bytes out before the stream is disposed in finally.
                return datastream.ToArray();
            }
            finally
            {
                datastream.Dispose();
                writer.Dispose();
            }
        }

        /// <summary>
        /// Reads the header from the <paramref name="data"/> position at the end of the header.
        /// </summary>
        /// <param name="data">The binary data to read.</param>
        public void ReadHeader(byte[] data)
        {
            MemoryStream datastream = new MemoryStream(data);
            BinaryReader reader = new BinaryReader(datastream);

            try
            {
                this.ReadHeader(reader);
            }
            finally
            {
                datastream.Dispose();
                reader.Dispose();
            }
        }

        /// <summary>
        /// Reads the header and any associated header information from the <paramref name="bReader"/>.
        /// </summary>
        /// <param name="bReader">The binary stream pre-positioned at the end of where the actual data finishes and header information begins.</param>
        public void ReadHeader(BinaryReader bReader)
        {
            const Int64 lengthOfTableOffset = sizeof(Int64);
            const Int64 lengthOfVersions = sizeof(Int16) * 2;
            const Int64 lengthOfSignature = sizeof(Int32);

            if (null == bReader)
            {
                throw new SerializationArgumentNullException("bReader");
            }

            // seek to the end of data minus the size in bytes of all Int32s and tables offset,
            // note that this breaks the pattern in some way which means the headers versions are in a non-standard spot, but this is expected
            bReader.BaseStream.Position = bReader.BaseStream.Length - lengthOfTableOffset - lengthOfVersions - lengthOfSignature;

            // ordering is important here as we still could process the header to make a decision on serializer versions
            this.TableOffset = bReader.ReadInt64();
            this.SerializerVersion = bReader.ReadInt16();
            this.HeaderVersion = bReader.ReadInt16();
            this.Signature = bReader.ReadInt32();

            // position to the start of the tables
            bReader.BaseStream.Position = this.TableOffset;

            // continue to process the header tables as expected
            this.tagManager.Internalize(bReader);
        }
    }
}
