/*
 * Holds the file signature check and the attribute types used to mark formats. IsValidSignature
 * walks the public members of AACBinarySignature, and for each one carrying
 * AACFileVersionAttribute it reads that field's value and compares it with the given signature.
 * Adding another tagged constant therefore makes that constant accepted without changing the
 * method. The other attributes only store the version numbers or type lists passed to them.
 * BinaryVersionAttribute marks the versions a serializer handles, as on BinarySerializerV1.
 */
using System;
using System.Linq;

namespace Nokia.InAppAnalytics.Internal.Serialization.Binary.Implementation
{
    internal static class AACBinarySignature
    {
        [AACFileVersion("AACBinarySignatureOne")]
        public const int AACBinarySignatureOne = 168430593;

        /// <summary>
        /// A signature matching no tagged constant returns false.
        /// </summary>
        public static bool IsValidSignature(int signature)
        {
            // Find all fields with AACFileVersion attributes
            Type binSigProp = typeof(AACBinarySignature);
            // GetMembers also returns methods and inherited members; they carry no
            // AACFileVersionAttribute and are passed over.
            foreach (var field in binSigProp.GetMembers())
            {
                object[] attributes = field.GetCustomAttributes(typeof(AACFileVersionAttribute), false);

                var verDataAttributes = from obj in attributes
                                        where obj is AACFileVersionAttribute
                                        select obj as AACFileVersionAttribute;
                if (verDataAttributes != null && verDataAttributes.Count() > 0)
                {
                    // The argument given to GetValue is ignored, because a constant is read as a
                    // static field.
                    if ((int)binSigProp.GetField(field.Name).GetValue(field) == signature)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    internal class AACFileVersionAttribute : Attribute
    {
        public AACFileVersionAttribute(string versionName)
        {
            this.VersionName = versionName;
        }

        public string VersionName
        {
            get;
            private set;
        }
    }

    internal class BinaryVersionAttribute : Attribute
    {
        /// <summary>
        /// Accepts any number of version numbers, including none, and stores them as given.
        /// </summary>
        public BinaryVersionAttribute(params short[] values)
        {
            this.SuppportedVersions = values;
        }

        public short[] SuppportedVersions
        {
            get;
            private set;
        }
    }

    internal class SerializerSupportAttribute : Attribute
    {
        public SerializerSupportAttribute(params Type[] values)
        {
            this.SuppportedSerializers = values;
        }

        public Type[] SuppportedSerializers
        {
            get;
            private set;
        }
    }

    internal class HeaderSupportAttribute : Attribute
    {
        public HeaderSupportAttribute(params Type[] values)
        {
            this.SuppportedSerializers = values;
        }

        public Type[] SuppportedSerializers
        {
            get;
            private set;
        }
    }
}
