namespace Nokia.InAppAnalytics.Internal.Serialization.Binary.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Nokia.InAppAnalytics.Internal.Exceptions;
    using Nokia.InAppAnalytics.Internal.Serialization.Binary.Interfaces;

    /// <summary>
    /// A binary based serializer.
    /// </summary>
    [HeaderSupport(typeof(BinarySerializerHeader))]
    [SerializerSupport(typeof(BinarySerializerV1))]
    internal class BinarySerializer : INACSerializer
    {
        /// <summary>
        /// Keeps track of what type of serializer we have in this entity.
        /// </summary>
        /// <remarks>We use a list of dynamic object since we will be constructing this one at a time.</remarks>
        private Dictionary<Int16, List<Type>> supportedSerializers;

        /// <summary>
        /// Keeps track of what type of serializer we have in this entity.
        /// </summary>
        /// <remarks>We use a list of dynamic object since we will be constructing this one at a time.</remarks>
        private Dictionary<Int16, List<Type>> supportedHeaders;

        /// <summary>
        /// Initializes a new instance of the BinarySerializer.
        /// </summary>
        public BinarySerializer()
        {
            this.supportedSerializers = new Dictionary<Int16, List<Type>>();
            this.supportedHeaders = new Dictionary<Int16, List<Type>>();
            // The version tables are built from this type's attributes when the object is
            // constructed. A non-conforming type listed in an attribute throws here.
            this.CollectSerializationSupport();
        }

        /// <summary>
        /// Gets or sets the error reporter.
        /// </summary>
        public ISerializationErrorReporter ErrorReporter { get; set; }

        /// <summary>
        /// Serialize the <paramref name="dataObject"/> into an string.
        /// </summary>
        /// <param name="dataObject">The data object to serialize.</param>
        /// <returns>String representation of the object.</returns>
        public string Serialize(object dataObject)
        {
            // Only the byte[] entry points are implemented. The string entry points always throw.
            throw new SerializationNotImplementedException();
        }

        /// <summary>
        /// Deserialize the raw binary <paramref name="objectData"/> into an object.
        /// </summary>
        /// <param name="objectData">The binary representation of the data.</param>
        /// <param name="objectType">The type expected.</param>
        /// <returns>A non-null value if restored, otherwise null.</returns>
        public object Deserialize(string objectData, Type objectType)
        {
            throw new SerializationNotImplementedException();
        }

        /// <summary>
        /// Create array of bytes that represents the <paramref name="dataObject"/>.
        /// </summary>
        /// <param name="dataObject">The object to be serialized.</param>
        /// <returns>The binary data representing the serialized object.</returns>
        public byte[] SerializeRaw(object dataObject)
        {
            if (null == dataObject)
            {
                throw new SerializationArgumentNullException("data");
            }

            // Writing always uses header version 1 and serializer version 1, whatever other
            // versions are registered.
            IBinarySerializerHeader serializerHeader = this.GetHeaderSerializer(1);
            if (null == serializerHeader)
            {
                throw new SerializationNotImplementedException("There is no current header serializer available");
            }

            IBinarySerializationSupport serializer = this.GetSerializer(1, serializerHeader);
            if (null == serializer)
            {
                throw new SerializationNotImplementedException("There is no current serializer available");
            }

            // The serializer builds the tag table inside serializerHeader. That is why the same
            // header instance must append the trailer afterwards.
            byte[] bytes = serializer.Serialize(dataObject);

            // had the serializer version and a data header
            return serializerHeader.AppendHeader(bytes, AACBinarySignature.AACBinarySignatureOne);
        }

        /// <summary>
        /// Deserialize the raw binary <paramref name="data"/> into an existing object <paramref name="objectRoot"/>.
        /// </summary>
        /// <param name="data">The binary representation of the data.</param>
        /// <param name="objectRoot">The object to enhance.</param>
        /// <returns>A non-null value if restored, otherwise null.</returns>
        public object Deserialize(byte[] data, object objectRoot)
        {
            if (null == data)
            {
                throw new SerializationArgumentNullException("data");
            }

            if (null == objectRoot)
            {
                throw new SerializationArgumentNullException("objectRoot");
            }

            MemoryStream steam = new MemoryStream(data);
            BinaryReader reader = new BinaryReader(steam);

            try
            {
                // Allow for a description in the header format, to switch the serializer
                IBinarySerializerHeader headerSerializer = this.GetHeaderSerializer(this.GetHeaderVersion(reader));
                if (null == headerSerializer)
                {
                    throw new SerializationNotImplementedException("There is no current header serializer available");
                }

                // this should setup the table to the proper position, etc...
                headerSerializer.ReadHeader(reader);

                // Rewinds after the header and tag tables are read, so the serializer starts at
                // the beginning of the data section.
                steam.Position = 0;

                // The serializer is chosen by the version stored in the file, not by the version
                // used for writing.
                IBinarySerializationSupport serializer = this.GetSerializer(headerSerializer.SerializerVersion, headerSerializer);
                if (null == serializer)
                {
                    throw new SerializationNotImplementedException("There is no current serializer available");
                }

                return serializer.Deserialize(reader, objectRoot, headerSerializer.TableOffset);
            }
            finally
            {
                steam.Dispose();
                reader.Dispose();
            }
        }

        /// <summary>
        /// Deserialize the <paramref name="data"/> into an object typed by <paramref name="objectType"/>.
        /// </summary>
        /// <param name="data">Byte array representing the raw bytes of the data.</param>
        /// <param name="objectType">The type expected as represented in <paramref name="data"/>.</param>
        /// <returns>The object representation of the binary data.</returns>
        public object Deserialize(byte[] data, Type objectType)
        {
            if (null == data)
            {
                throw new SerializationArgumentNullException("data");
            }

            if (null == objectType)
            {
                throw new SerializationArgumentNullException("objectType");
            }

            MemoryStream steam = new MemoryStream(data);
            BinaryReader reader = new BinaryReader(steam);

            try
            {
                // Allow for a description in the header format, to switch the serializer
                IBinarySerializerHeader headerSerializer = this.GetHeaderSerializer(this.GetHeaderVersion(reader));
                if (null == headerSerializer)
                {
                    throw new SerializationNotImplementedException("There is no current header serializer available");
                }

                // this should setup the table to the proper position, etc...
                headerSerializer.ReadHeader(reader);

                steam.Position = 0;

                IBinarySerializationSupport serializer = this.GetSerializer(headerSerializer.SerializerVersion, headerSerializer);
                if (null == serializer)
                {
                    throw new SerializationNotImplementedException("There is no current serializer available");
                }

                // Only this overload passes the error reporter on to the serializer.
                serializer.ErrorReporter = this.ErrorReporter;

                // Position is reset.
                return serializer.Deserialize(reader, objectType, headerSerializer.TableOffset);
            }
            finally
            {
                steam.Dispose();
                reader.Dispose();
            }
        }

        /// <summary>
        /// Collect what types of serialization this object supports.
        /// </summary>
        private void CollectSerializationSupport()
        {
            // Look on self, you will primarily discover this object and not the unit that inherited this class, but good to be robust
            IList<SerializerSupportAttribute> serializers = ReflectionHelpers.GetCustomAttributes<SerializerSupportAttribute>(this.GetType());
            foreach (SerializerSupportAttribute serializer in serializers)
            {
                foreach (Type serType in serializer.SuppportedSerializers)
                {
                    if (false == typeof(IBinarySerializationSupport).IsAssignableFrom(serType))
                    {
                        throw new SerializationNotSupportedException("The serializer identified does not derive from IBinarySerializationSupport");
                    }

                    IList<BinaryVersionAttribute> versions = ReflectionHelpers.GetCustomAttributes<BinaryVersionAttribute>(serType);

                    foreach (BinaryVersionAttribute version in versions)
                    {
                        foreach (Int16 ver in version.SuppportedVersions)
                        {
                            // One version may map to several types. Duplicates are skipped, and
                            // lookups always use the first one registered.
                            if (this.supportedSerializers.ContainsKey(ver))
                            {
                                if (false == this.supportedSerializers[ver].Contains(serType))
                                {
                                    this.supportedSerializers[ver].Add(serType);
                                }
                            }
                            else
                            {
                                this.supportedSerializers.Add(ver, new List<Type> { serType });
                            }
                        }
                    }
                }
            }

            IList<HeaderSupportAttribute> headers = ReflectionHelpers.GetCustomAttributes<HeaderSupportAttribute>(this.GetType());
            foreach (HeaderSupportAttribute header in headers)
            {
                foreach (Type path in header.SuppportedSerializers)
                {
                    if (false == typeof(IBinarySerializerHeader).IsAssignableFrom(path))
                    {
                        throw new SerializationNotSupportedException("The serializer identified does not derive from IBinarySerializerHeader");
                    }

                    IList<BinaryVersionAttribute> versions = ReflectionHelpers.GetCustomAttributes<BinaryVersionAttribute>(path);

                    foreach (BinaryVersionAttribute version in versions)
                    {
                        foreach (Int16 ver in version.SuppportedVersions)
                        {
                            if (this.supportedHeaders.ContainsKey(ver))
                            {
                                if (false == this.supportedHeaders[ver].Contains(path))
                                {
                                    this.supportedHeaders[ver].Add(path);
                                }
                            }
                            else
                            {
                                this.supportedHeaders.Add(ver, new List<Type> { path });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the header serializer that supports the specified version.
        /// </summary>
        /// <param name="version">The version of the header needed.</param>
        /// <returns>An object that represents the serializer.</returns>
        /// <exception cref="SerializationNotSupportedException">The <paramref name="version"/> is not supported.</exception>
        private IBinarySerializerHeader GetHeaderSerializer(Int16 version)
        {
            if (false == this.supportedHeaders.ContainsKey(version))
            {
                throw new SerializationNotSupportedException("The version of header " + version + " is not supported");
            }

            if (null == this.supportedHeaders[version] || 0 == this.supportedHeaders[version].Count)
            {
                throw new SerializationNotSupportedException("There are no header serializers for the version: " + version);
            }

            // A new header instance is created per call, so tag tables are never shared between
            // operations. The type needs a public parameterless constructor.
            return Activator.CreateInstance(this.supportedHeaders[version][0]) as IBinarySerializerHeader;
        }

        /// <summary>
        /// Get the serializer that supports the specified version.
        /// </summary>
        /// <param name="version">The version of the file format.</param>
        /// <param name="header">The header serializer already reader for this file.</param>
        /// <returns>The <see cref="IBinarySerializationSupport"/> serializer.</returns>
        /// <exception cref="SerializationNotSupportedException">There are no serializers available for this version.</exception>
        private IBinarySerializationSupport GetSerializer(Int16 version, IBinarySerializerHeader header)
        {
            if (false == this.supportedSerializers.ContainsKey(version))
            {
                throw new SerializationNotSupportedException("The version of serializer " + version + " is not supported");
            }

            if (null == this.supportedSerializers[version] || 0 == this.supportedSerializers[version].Count)
            {
                throw new SerializationNotSupportedException("There are no serializers for the version: " + version);
            }

            // The serializer type must have a constructor that takes the header, because it
            // resolves tags through that header.
            return Activator.CreateInstance(this.supportedSerializers[version][0], new object[] { header }) as IBinarySerializationSupport;
        }

        /// <summary>
        /// Get the signature and version from the binary file assuming that the signature is in the last 32 bits of the file and the version 16 bits
        /// before the signature.
        /// </summary>
        /// <param name="bReader">The binary reader for the file.</param>
        /// <returns>Returns the version and signature if data is readable.</returns>
        /// <exception cref="SerializationNotSupportedException">The file signature is not valid.</exception>
        private Int16 GetHeaderVersion(BinaryReader bReader)
        {
            const Int64 lengthOfVersion = sizeof(Int16);
            const Int64 lengthOfSignature = sizeof(Int32);

            // the version is always 2 bytes before the signature at the end
            bReader.BaseStream.Position = bReader.BaseStream.Length - lengthOfVersion - lengthOfSignature;

            // the ordering is important for robustness since we might want to conditionalize on the version of the header (you could have failed to detect the data or file format
            // given a different version)
            Int16 version = bReader.ReadInt16();

            // the signature must be valid
            Int32 signature = bReader.ReadInt32();
            // The signature is checked before the version is returned, so an unrecognised buffer
            // never selects a header serializer.
            if (false == AACBinarySignature.IsValidSignature(signature))
            {
                throw new SerializationNotSupportedException("The file signature is invalid");
            }

            return version;
        }
    }
}
