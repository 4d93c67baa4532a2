namespace Nokia.InAppAnalytics.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Provides the necessary implementation and interface to provide
    /// Serialization of data as binary data
    /// </summary>
    [SerializerSupport(typeof(BinarySerializerV1))]
    [HeaderSupport(typeof(BinarySerializerHeader))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Maintainability",
        "CA1501:AvoidExcessiveInheritance",
        Justification = "This design is intended to empower the system with near infinite possibility for extension")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "This design is intended to empower the system with near infinite possibility for extension")]
    internal class BinarySerializer : INACSerializer
    {
        /// <summary>
        /// The current header version
        /// </summary>
        private const short HEADER_VERSION = 1;

        /// <summary>
        /// The application id written into the header
        /// </summary>
        private const int ANALYTICS_APP_ID = 168430593;

        /// <summary>
        /// Number of bytes at the end of the data holding the header version and the signature
        /// </summary>
        private const long SIZE_HEADER_VERSION = 6;

        /// <summary>
        /// Collection that contains the supported serializers per version
        /// </summary>
        private Dictionary<short, List<Type>> SupportedSerializers { get; set; }

        /// <summary>
        /// Collection that contains the supported header serializers per version
        /// </summary>
        private Dictionary<short, List<Type>> SupportedHeaders { get; set; }

        /// <summary>
        /// Creates new instance of BinarySerializer, which can serialize to binary.
        /// </summary>
        public BinarySerializer()
        {
            // These lookups are built once per instance, by reflection, in the constructor.
            // Creating many BinarySerializer objects repeats that work each time.
            this.SupportedSerializers = new Dictionary<short, List<Type>>();
            this.SupportedHeaders = new Dictionary<short, List<Type>>();

            // Throws NotSupportedException when an attribute names a type that lacks the required
            // interface, so no instance is created.
            this.CollectSerializationSupport();
        }

        /// <summary>
        /// This method does reflection once to collect buffered information regarding the 
        /// supported serializers and the supported header formats
        /// </summary>
        private void CollectSerializationSupport()
        {
            // Attributes are read from the runtime type rather than from BinarySerializer itself.
            IList<SerializerSupportAttribute> serializationSupport = ReflectionHelpers.GetCustomAttributes<SerializerSupportAttribute>(this.GetType());
            foreach (SerializerSupportAttribute item in serializationSupport)
            {
                foreach (var serializer in item.SuppportedSerializers)
                {
                    // Any listed type that does not implement IBinarySerializationSupport fails
                    // the whole constructor, not just that entry.
                    if (!typeof(IBinarySerializationSupport).IsAssignableFrom(serializer))
                    {
                        throw new NotSupportedException("The serializer identified does not derive from IBinarySerializationSupport");
                    }

                    // Now we need to collect the versions this serializer can manage
                    IList<BinaryVersionAttribute> binVersions = ReflectionHelpers.GetCustomAttributes<BinaryVersionAttribute>(serializer);
                    foreach (BinaryVersionAttribute binVer in binVersions)
                    {
                        foreach (short supportedver in binVer.SuppportedVersions)
                        {
                            // One type may declare several versions, and several types may serve
                            // one version. A type is kept at most once per version, in the order
                            // it is found. Only the first entry is ever used.
                            if (this.SupportedSerializers.ContainsKey(supportedver))
                            {
                                if (!this.SupportedSerializers[supportedver].Contains(serializer))
                                {
                                    this.SupportedSerializers[supportedver].Add(serializer);
                                }
                            }
                            else
                            {
                                this.SupportedSerializers.Add(supportedver, new List<Type> { serializer });
                            }
                        }
                    }
                }
            }

            // The header types are collected the same way, keyed by the versions in their
            // BinaryVersion attributes.
            IList<HeaderSupportAttribute> headerSupport = ReflectionHelpers.GetCustomAttributes<HeaderSupportAttribute>(this.GetType());
            foreach (HeaderSupportAttribute item in headerSupport)
            {
                // This serializer can do something with headers
                foreach (var header in item.SuppportedSerializers)
                {
                    if (!typeof(IBinarySerializerHeader).IsAssignableFrom(header))
                    {
                        throw new NotSupportedException("The serializer identified does not derive from IBinarySerializerHeader");
                    }

                    // Now we need to collect the versions this serializer can manage
                    IList<BinaryVersionAttribute> binVersions = ReflectionHelpers.GetCustomAttributes<BinaryVersionAttribute>(header);
                    foreach (BinaryVersionAttribute binVer in binVersions)
                    {
                        foreach (short supportedver in binVer.SuppportedVersions)
                        {
                            if (this.SupportedHeaders.ContainsKey(supportedver))
                            {
                                if (!this.SupportedHeaders[supportedver].Contains(header))
                                {
                                    this.SupportedHeaders[supportedver].Add(header);
                                }
                            }
                            else
                            {
                                this.SupportedHeaders.Add(supportedver, new List<Type> { header });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the header serializer that can be used with the provided version.
        /// </summary>
        /// <param name="version">a valid version of the header to search the serializer (this should match the previous Serializer's)</param>
        /// <returns>The serializer to serialize header</returns>
        private IBinarySerializerHeader GetHeaderSerializer(short version)
        {
            if (!this.SupportedHeaders.ContainsKey(version))
            {
                throw new NotSupportedException("The version of header " + version + " is not supported");
            }

            if ((null == this.SupportedHeaders[version]) || (0 == this.SupportedHeaders[version].Count))
            {
                throw new NotSupportedException("There are no header serializers for the version: " + version);
            }

            // The first type registered for the version wins. It needs a public parameterless
            // constructor, or Activator throws.
            return Activator.CreateInstance(this.SupportedHeaders[version][0]) as IBinarySerializerHeader;
        }

        /// <summary>
        /// Gets the serializer to serialize / deserialize data regarded a header
        /// </summary>
        /// <param name="version">a valid version of the serializer</param>
        /// <param name="header">the header to use for certain operations</param>
        /// <returns>The serialiser to use for the mentioned header and version</returns>
        private IBinarySerializationSupport GetSerializer(short version, IBinarySerializerHeader header)
        {
            if (null == header)
            {
                throw new ArgumentNullException("header");
            }

            if (!this.SupportedSerializers.ContainsKey(version))
            {
                throw new NotSupportedException("The version of serializer " + version + " is not supported");
            }

            if ((null == this.SupportedSerializers[version]) || (0 == this.SupportedSerializers[version].Count))
            {
                throw new NotSupportedException("There are no serializers for the version: " + version);
            }

            // The serializer type must have a public constructor that takes the header instance.
            // The header is passed in, not copied.
            return Activator.CreateInstance(this.SupportedSerializers[version][0], header) as IBinarySerializationSupport;
        }

        #region INACSerializer Members

        /// <summary>
        /// Serializing to a string is not supported by the binary serializer
        /// </summary>
        /// <param name="dataObject">The object to serialize</param>
        /// <returns>Never returns</returns>
        public string Serialize(object dataObject)
        {
            // Always throws. This serializer works only through SerializeRaw and the byte-array
            // Deserialize.
            throw new NotSupportedException("The binary serializer does not serialize to strings");
        }

        /// <summary>
        /// Deserializing from a string is not supported by the binary serializer
        /// </summary>
        /// <param name="objectData">The string representation of the serialized data</param>
        /// <param name="objectType">The type of the object to reconstruct</param>
        /// <returns>Never returns</returns>
        public object Deserialize(string objectData, Type objectType)
        {
            throw new NotSupportedException("The binary serializer does not deserialize from strings");
        }

        /// <summary>
        /// Serializes the provided data object to a byte array
        /// </summary>
        /// <param name="dataObject">The object to serialize</param>
        /// <returns>The binary representation of the serialized object, with the header appended</returns>
        public byte[] SerializeRaw(object dataObject)
        {
            if (null == dataObject)
            {
                throw new ArgumentNullException("data");
            }

            // The current header version is 1 (V1)
            short headerVersion = HEADER_VERSION;
            // On write, HEADER_VERSION picks both the header and the data serializer. On read, the
            // data serializer is picked by the header's SerializerVersion instead.
            IBinarySerializerHeader hdrManager = this.GetHeaderSerializer(headerVersion);
            if (null == hdrManager)
            {
                throw new NotImplementedException("There is no current header serializer available");
            }

            // AppendHeader below adds the header after the serialized data. The version and
            // signature therefore sit at the tail, which is where Deserialize looks first.
            IBinarySerializationSupport dataSerializer = this.GetSerializer(headerVersion, hdrManager);
            if (null == dataSerializer)
            {
                throw new NotImplementedException("There is no current serializer available");
            }

            // After that we must serialize the input data
            byte[] data = dataSerializer.Serialize(dataObject);

            // Header appending requires the application id
            return hdrManager.AppendHeader(data, ANALYTICS_APP_ID);
        }

        /// <summary>
        /// Deserializes the provided data into an object instance
        /// </summary>
        /// <param name="data">the byte array with data that is going to be deserialized</param>
        /// <param name="objectType">The type of the object to reconstruct</param>
        /// <returns>The data object</returns>
        public object Deserialize(byte[] data, Type objectType)
        {
            if (null == data)
            {
                throw new ArgumentNullException("data");
            }

            if (null == objectType)
            {
                throw new ArgumentNullException("objectType");
            }

            // Firstly we need to know which header serializer appesr to match
            // So that we can start reading with another serializer, ignoring all others.
            MemoryStream mStream = new MemoryStream(data);
            // The reader and the stream share one position. Every seek below goes through mStream
            // or bReader.BaseStream.
            BinaryReader bReader = new BinaryReader(mStream);

            try
            {
                // First we get the version of the header from the tail of the data
                short supportedVersion = this.GetHeaderVersion(bReader);

                // When we have verified the signature and we know the header version, we try to obtain it
                IBinarySerializerHeader hdrSerializer = this.GetHeaderSerializer(supportedVersion);

                if (null == hdrSerializer)
                {
                    throw new NotImplementedException("There is no current header serializer available");
                }

                // We read the header, we don't need mora information, we allready have it
                hdrSerializer.ReadHeader(bReader);

                // Reset the position to be able to deserialize from the beggining
                mStream.Position = 0;

                // Now we get the serializer
                IBinarySerializationSupport bdser = this.GetSerializer(hdrSerializer.SerializerVersion, hdrSerializer);
                if (null == bdser)
                {
                    throw new NotImplementedException("There is no current serializer available");
                }

                // Now we try to deserialize
                return bdser.Deserialize(bReader, objectType, hdrSerializer.TableOffset);
            }
            finally
            {
                // The reader disposes the stream again. A second Dispose on a MemoryStream has no
                // effect.
                mStream.Dispose();
                bReader.Dispose();
            }
        }

        /// <summary>
        /// Gets the current heade version to know which serializer should work with the file
        /// </summary>
        /// <param name="bReader">The binary reader that contains the information</param>
        /// <returns>The header version</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "bReader.Close internally disposes all resources held by this reader; so a second has no effect")]
        private short GetHeaderVersion(BinaryReader bReader)
        {
            if (null == bReader)
            {
                throw new ArgumentNullException("bReader");
            }

            // First we get the position of the version of the header
            bReader.BaseStream.Position = bReader.BaseStream.Length - SIZE_HEADER_VERSION;

            // And read the version from our last item
            short supportedVersion = bReader.ReadInt16();

            // The last thing before continue with the flow is to verify the Signature
            if (AACBinarySignature.IsValidSignature(bReader.ReadInt32()) == false)
            {
                // Returning only after the check means a version read from unsigned data is never
                // used.
                throw new NotSupportedException("The file signature is invalid");
            }

            return supportedVersion;
        }
        #endregion INACSerializer Members
    }
}
