using System;
using System.IO;
using Nokia.Analytics.Internal.Exceptions;
using Nokia.Analytics.Internal.Platform;
using Nokia.Analytics.Internal.Serialization.Binary.Interfaces;
using System.Collections.Generic;
using AACBinarySignature = Nokia.InAppAnalytics.Internal.Serialization.Binary.Implementation.AACBinarySignature;

namespace Nokia.Analytics.Internal.Serialization.Binary.Implementation
{
    /// <summary>
    /// These attributes are read by reflection in CollectSerializationSupport to build the
    /// version-to-type maps.
    /// </summary>
    [HeaderSupport(typeof(BinarySerializerHeader))]
    [SerializerSupport(typeof(BinarySerializerV1))]
    internal class BinarySerializer : INACSerializer
    {
        //--- Constructor ---

        public BinarySerializer()
        {
            this.SupportedSerializers = new Dictionary<short, List<Type>>();
            this.SupportedHeaders = new Dictionary<short, List<Type>>();

            // Must run after both dictionaries are created, because it fills them.
            CollectSerializationSupport();
        }

        //--- Properties ---

        private Dictionary<short, List<Type>> SupportedSerializers { get; set; }

        private Dictionary<short, List<Type>> SupportedHeaders { get; set; }

        public ISerializationErrorReporter ErrorReporter { get; set; }

        public string Serialize(object dataObject)
        {
            // this serializer doesn't support text serialization, so throw a not implemented exception and require
            // the user to call SerializeRaw instead.
            throw new SerializationNotImplementedException();
        }

        #region Deserialize
        public object Deserialize(string objectData, Type objectType)
        {
            // this serializer doesn't support text deserialization, so throw a not implemented exception and require
            // the user to pass the raw data instead.
            throw new SerializationNotImplementedException();
        }
        #endregion

        /// <summary>
        /// Output is the serializer body followed by the footer from AppendHeader. Both are fixed
        /// at version 1, whatever other versions are registered.
        /// </summary>
        public byte[] SerializeRaw(object dataObject)
        {
            if (dataObject == null)
            {
                throw new SerializationArgumentNullException("data");
            }

            // get the current header serializer
            //
            IBinarySerializerHeader header = GetHeaderSerializer(1);

            if (header == null)
            {
                throw new SerializationNotImplementedException("There is no current header serializer available");
            }

            // get the current buffer serializer
            //
            IBinarySerializationSupport serializer = GetSerializer(1, header);

            if (serializer == null)
            {
                throw new SerializationNotImplementedException("There is no current serializer available");
            }

            // write out the serialized data (sans-header)
            //
            byte[] data = serializer.Serialize(dataObject);

            // return the header/buffer as one blob
            //
            return header.AppendHeader(data, AACBinarySignature.AACBinarySignatureOne);
        }

        #region Deserialize
        public object Deserialize(byte[] data, object objectRoot)
        {
            if (data == null)
            {
                throw new SerializationArgumentNullException("data");
            }
            if (objectRoot == null)
            {
                throw new SerializationArgumentNullException("objectRoot");
            }

            // The footer sits at the end of the buffer, so the version and signature are read from
            // the tail before anything else.
            MemoryStream memStr = new MemoryStream(data);
            BinaryReader bReader = new BinaryReader(memStr);

            try
            {
                // we need to get the version off the end and determine which header serializer
                // to use for skipping it 
                IBinarySerializerHeader header = GetHeaderSerializer(GetHeaderVersion(bReader));

                if (header == null)
                {
                    throw new SerializationNotImplementedException("There is no current header serializer available");
                }

                // Validate the header signature and populate a local copy of the header
                header.ReadHeader(bReader);

                // Move back to the start
                memStr.Position = 0;

                // Load in the appropriate buffer serializer based upon version
                IBinarySerializationSupport serializer = GetSerializer(header.SerializerVersion, header);

                if (serializer == null)
                {
                    throw new SerializationNotImplementedException("There is no current serializer available");
                }

                // Read the data
                return serializer.Deserialize(bReader, objectRoot, header.TableOffset);
            }
            finally
            {
                memStr.Dispose();
                bReader.Dispose();
            }
        }
        #endregion

        #region Deserialize
        /// <summary>
        /// Same steps as the overload above, with the error reporter also handed to the serializer.
        /// </summary>
        public object Deserialize(byte[] data, Type objectType)
        {
            if (data == null)
            {
                throw new SerializationArgumentNullException("data");
            }
            if (objectType == null)
            {
                throw new SerializationArgumentNullException("objectType");
            }

            MemoryStream memStr = new MemoryStream(data);
            BinaryReader bReader = new BinaryReader(memStr);

            try
            {
                // we need to get the version off the end and determine which header serializer
                // to use for skipping it 
                IBinarySerializerHeader header = GetHeaderSerializer(GetHeaderVersion(bReader));

                if (header == null)
                {
                    throw new SerializationNotImplementedException("There is no current header serializer available");
                }

                // Validate the header signature and populate a local copy of the header
                header.ReadHeader(bReader);

                // Move back to the start
                memStr.Position = 0;

                // Load in the appropriate buffer serializer based upon version
                IBinarySerializationSupport serializer = GetSerializer(header.SerializerVersion, header);

                if (serializer == null)
                {
                    throw new SerializationNotImplementedException("There is no current serializer available");
                }

                serializer.ErrorReporter = this.ErrorReporter;

                // Read the data
                return serializer.Deserialize(bReader, objectType, header.TableOffset);
            }
            finally
            {
                memStr.Dispose();
                bReader.Dispose();
            }
        }
        #endregion

        //--- private methods ---

        /// <summary>
        /// Collects the supported header and data serializers for this implementation
        /// via reflection
        /// </summary>
        private void CollectSerializationSupport()
        {
            // Each serializer listed in a SerializerSupport attribute is registered under every
            // version named in its BinaryVersion attributes. A type already listed for a version
            // is not added a second time.
            var supportClass = PlatformReflection.GetCustomAttributes<SerializerSupportAttribute>(this.GetType());

            // go through each supported type identified for the serializer
            foreach (var sClass in supportClass)
            {
                foreach (Type type in sClass.SuppportedSerializers)
                {
                    if (!PlatformReflection.IsTypeAssignableFrom(typeof(IBinarySerializationSupport), type))
                    {
                        // A listed type that does not implement the interface fails at
                        // construction time rather than at first use.
                        throw new SerializationNotSupportedException("The serializer identified does not derive from IBinarySerializationSupport");
                    }

                    var versions = PlatformReflection.GetCustomAttributes<BinaryVersionAttribute>(type);

                    foreach (var version in versions)
                    {
                        foreach (short serializerVersion in version.SuppportedVersions)
                        {
                            if (this.SupportedSerializers.ContainsKey(serializerVersion))
                            {
                                if (!this.SupportedSerializers[serializerVersion].Contains(type))
                                {
                                    this.SupportedSerializers[serializerVersion].Add(type);
                                }
                            }
                            else
                            {
                                this.SupportedSerializers.Add(serializerVersion, new List<Type>() { type });
                            }
                        }
                    }
                }
            }

            // Header types are collected the same way, into SupportedHeaders.
            var headerClass = PlatformReflection.GetCustomAttributes<HeaderSupportAttribute>(this.GetType());

            // go through each supported type identified for the serializer
            foreach (var sClass in headerClass)
            {
                foreach (Type type in sClass.SuppportedSerializers)
                {
                    if (!PlatformReflection.IsTypeAssignableFrom(typeof(IBinarySerializerHeader), type))
                    {
                        throw new SerializationNotSupportedException("The serializer identified does not derive from IBinarySerializerHeader");
                    }

                    var versions = PlatformReflection.GetCustomAttributes<BinaryVersionAttribute>(type);

                    foreach (var version in versions)
                    {
                        foreach (short serializerVersion in version.SuppportedVersions)
                        {
                            if (this.SupportedHeaders.ContainsKey(serializerVersion))
                            {
                                if (!this.SupportedHeaders[serializerVersion].Contains(type))
                                {
                                    this.SupportedHeaders[serializerVersion].Add(type);
                                }
                            }
                            else
                            {
                                this.SupportedHeaders.Add(serializerVersion, new List<Type>() { type });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the version of the header that encapsulates the underlying data
        /// </summary>
        /// <param name="bReader">.NET binary reader</param>
        /// <returns>The encapsulating header version</returns>
        private short GetHeaderVersion(BinaryReader bReader)
        {
            // The last six bytes are a 2-byte header version followed by a 4-byte signature. For a
            // 100-byte blob the read starts at 94. A blob shorter than six bytes makes the
            // position negative, and setting it throws.
            bReader.BaseStream.Position = bReader.BaseStream.Length - 6;
            short hVersion = bReader.ReadInt16();

            // The signature is checked before any version is trusted, so a foreign buffer is
            // rejected here.
            if (!AACBinarySignature.IsValidSignature(bReader.ReadInt32()))
            {
                throw new SerializationNotSupportedException("The file signature is invalid");
            }

            return hVersion;
        }

        /// <summary>
        /// Gets a header serializer for the version requested.
        /// </summary>
        /// <param name="version">The version of the header serializer.</param>
        /// <returns>The header serializer.</returns>
        private IBinarySerializerHeader GetHeaderSerializer(short version)
        {
            // we don't support this version header
            if (!SupportedHeaders.ContainsKey(version))
            {
                throw new SerializationNotSupportedException("The version of header " + version + " is not supported");
            }

            // there are no header serializers for this version
            if (SupportedHeaders[version] == null || this.SupportedHeaders[version].Count == 0)
            {
                throw new SerializationNotSupportedException("There are no header serializers for the version: " + version);
            }

            // Only the first type registered for the version is used. It needs a public
            // parameterless constructor.
            return Activator.CreateInstance(this.SupportedHeaders[version][0]) as IBinarySerializerHeader;
        }

        /// <summary>
        /// Loads a serializer instance for the version specified.
        /// </summary>
        /// <param name="version">The version of the serializer used to read/write the data.</param>
        /// <param name="header">The header serializer</param>
        /// <returns>
        /// Instance of an IBinarySerializationSupport implementation
        /// </returns>
        private IBinarySerializationSupport GetSerializer(
            short version,
            IBinarySerializerHeader header)
        {
            // we don't support this version of the serializer
            if (!SupportedSerializers.ContainsKey(version))
            {
                throw new SerializationNotSupportedException("The version of serializer " + version + " is not supported");
            }

            // there are no serializers for this version
            if (SupportedSerializers[version] == null || this.SupportedSerializers[version].Count == 0)
            {
                throw new SerializationNotSupportedException("There are no serializers for the version: " + version);
            }

            // The serializer type needs a constructor taking the header, because the header
            // supplies the tag maps it uses.
            return Activator.CreateInstance(this.SupportedSerializers[version][0], new object[] { header }) as IBinarySerializationSupport;
        }
    }
}
