/*
 * Header for binary serialized data. It holds a signature, versions and a table offset, and maps
 * types and property names to short tags in both directions.
 */
using System;
using System.IO;

namespace Nokia.InAppAnalytics.Internal.Serialization.Binary.Interfaces
{
    internal interface IBinarySerializerHeader
    {
        int Signature { get; set; }

        short HeaderVersion { get; set; }
        short SerializerVersion { get; set; }


        long TableOffset { get; set; }

        short GetTypeTag(System.Type type);
        System.Type GetTypeByTag(short tag);


        short GetPropertyNameTag(string propName);
        string GetPropertyNameByTag(short tag);

        /// <summary>
        /// Returns the data with a header added that carries the given file signature.
        /// </summary>
        byte[] AppendHeader(byte[] data, int fileSignature);

        void ReadHeader(byte[] data);

        void ReadHeader(BinaryReader bReader);
    }
}
