using System;
using System.IO;
using Nokia.Analytics.Internal.Data.Framework;

namespace Nokia.Analytics.Internal.Serialization.Binary.Interfaces
{
    /// <summary>
    /// Binary serialization. The reader overloads are given the data length they should consume.
    /// </summary>
    internal interface IBinarySerializationSupport
    {
        #region properties
        /// <summary>
        /// Error reporting hook for the binary serializer.
        /// </summary>
        ISerializationErrorReporter ErrorReporter { get; set; }
        #endregion

        #region methods
        byte[] Serialize(object dataObject);
        
        object Deserialize(byte[] dataObject, Type objectType);
        object Deserialize(BinaryReader bReader, Type objectType, long dataLength);
        /// <summary>
        /// Populates the given root object rather than constructing a new instance of a type.
        /// </summary>
        object Deserialize(BinaryReader bReader, object objectRoot, long dataLength);
        #endregion
    }

    /// <summary>
    /// Interface for generating/consuming a serialization header for supporting a differntial serializer.
    /// The header provides the differentiating data between serialization types.
    /// </summary>
    internal interface IBinarySerializerHeader
    {
        /// <summary>
        /// Format/nature of the header
        /// </summary>
        int Signature { get; set; }

        /// <summary>
        /// Header format version.
        /// </summary>
        short HeaderVersion { get; set; }

        /// <summary>
        /// Serialization format
        /// </summary>
        short SerializerVersion { get; set; }
        
        /// <summary>
        /// The tag substitution table encoding used by a specific serializer version
        /// </summary>
        long TableOffset { get; set; }

        /// <summary>
        /// Gets the corresponding tag for the input type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        short GetTypeTag(Type type);
        
        /// <summary>
        /// Gets the corresponding type for an input tag
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        Type GetTypeByTag(short tag);

        /// <summary>
        /// Gets the corresponding tag for an input property name.
        /// </summary>
        /// <param name="propName"></param>
        /// <returns></returns>
        short GetPropertyNameTag(string propName);

        /// <summary>
        /// Gets the equivalent property name for a specified input tag.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        string GetPropertyNameByTag(short tag);

        /// <summary>
        /// Prepends the header to the supplied data.
        /// </summary>
        byte[] AppendHeader(byte[] data, int fileSignature);

        /// <summary>
        /// Reads the header from the supplied data.
        /// </summary>
        void ReadHeader(byte[] data);

        /// <summary>
        /// Reads the header from the supplied reader.
        /// </summary>
        void ReadHeader(BinaryReader bReader);
   }
}
