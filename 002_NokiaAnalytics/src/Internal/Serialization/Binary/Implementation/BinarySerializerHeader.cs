using Nokia.Analytics.Internal.Exceptions;
using Nokia.Analytics.Internal.Serialization.Binary.Interfaces;
using System;
using System.IO;

namespace Nokia.Analytics.Internal.Serialization.Binary.Implementation
{
    /// <summary>
    /// Registers this header under version 1 for BinarySerializer.
    /// </summary>
    [BinaryVersion((short)1)]
    internal class BinarySerializerHeader : IBinarySerializerHeader
    {
        // --- Fields ---

        readonly BinarySerializerTagManager tagManager;

        //--- Instance Constructor ---

        /// <summary>
        /// Instantiates a new Binary Serializer Header
        /// </summary>
        public BinarySerializerHeader()
        {
            // Each header owns its own tag manager, so tags are only valid within one blob.
            this.tagManager = new BinarySerializerTagManager();
            this.SerializerVersion = 1;
            this.HeaderVersion = 1;
            TableOffset = 0;
            TableSize = 0;
        }

        //--- Public members ---

        public int Signature { get; set; }

        public short HeaderVersion { get; set; }

        public short SerializerVersion { get; set; }

        public long TableOffset { get; set; }

        //--- Public methods ---

        public short GetTypeTag(Type type)
        {
            return tagManager.GetTypeTag(type);
        }

        public Type GetTypeByTag(short tag)
        {
            return tagManager.GetTypeByTag(tag);
        }

        public short GetPropertyNameTag(string propName)
        {
            return tagManager.GetPropertyNameTag(propName);
        }

        public string GetPropertyNameByTag(short tag)
        {
            return tagManager.GetPropertyNameByTag(tag);
        }

        #region AppendHeader
        /// <summary>
        /// Writes out the header to the raw data
        /// </summary>
        /// <param name="data">Raw data.</param>
        /// <param name="fileSignature">The file signature.</param>
        /// <returns>
        /// Raw data supplemented with the header footer.
        /// </returns>
        public byte[] AppendHeader(byte[] data, int fileSignature)
        {
            MemoryStream memStr = new MemoryStream();

            // write out the raw data
            //
            memStr.Write(data, 0, data.Length);

            BinaryWriter writer = new BinaryWriter(memStr);

            byte[] returnData;

            try
            {
                // jump to the end of the stream
                TableOffset = writer.BaseStream.Position = writer.BaseStream.Length;

                // serialize the tag manager table and calculate the size of the data written
                tagManager.Externalize(writer);
                // Measures the bytes of the tag table, for example from 120 to 180 gives a
                // TableSize of 60.
                TableSize = writer.BaseStream.Position - TableOffset;

                // now write out the header
                writer.Write(TableOffset);
                // Footer layout is 8-byte offset, 2-byte serializer version, 2-byte header version
                // and 4-byte signature, so the footer is 16 bytes. GetHeaderVersion and ReadHeader
                // depend on this order and these sizes.
                writer.Write(SerializerVersion);
                writer.Write(HeaderVersion);
                writer.Write(fileSignature);

                // return the bytes in the buffer
                returnData = memStr.ToArray();
            }
            finally
            {
                memStr.Dispose();
                writer.Dispose();
            }
 
            return returnData;
        }
        #endregion

        #region ReadHeader
        /// <summary>
        /// Reads the header.
        /// </summary>
        /// <param name="data">The raw data.</param>
        public void ReadHeader(byte[] data)
        {
            MemoryStream memStr = new MemoryStream(data);

            BinaryReader reader = new BinaryReader(memStr);

            try
            {
                ReadHeader(reader);
            }
            finally
            {
                memStr.Dispose();
                reader.Dispose();
            }
        }
        #endregion

        #region ReadHeader
        /// <summary>
        /// Reads the header.
        /// </summary>
        /// <param name="bReader">The .NET raw reader.</param>
        /// <exception cref="SerializationArgumentNullException">Thrown when the argument is null.</exception>
        public void ReadHeader(BinaryReader bReader)
        {
            if (bReader == null)
            {
                throw new SerializationArgumentNullException("bReader");
            }

            // seek out the footer and parse it
            bReader.BaseStream.Position = bReader.BaseStream.Length - 16;

            TableOffset = bReader.ReadInt64();
            SerializerVersion = bReader.ReadInt16();
            HeaderVersion = bReader.ReadInt16();
            Signature = bReader.ReadInt32();

            // seek to the start of the tag manager
            // and parse
            bReader.BaseStream.Position = TableOffset;
            tagManager.Internalize(bReader);
        }
        #endregion
        #region Fields

        private long TableSize { get; set; }

        #endregion
    }
}
