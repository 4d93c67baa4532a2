using System;
using System.Linq;

namespace Nokia.InAppAnalytics.Serialization
{
    /// <summary>
    /// Sets the title of the AAC file, this attribute should have the last entry in your list, since it has to have unique values
    /// </summary>
    internal class AACFileVersionAttribute : Attribute
    {
        /// <summary>
        /// Version name
        /// </summary>
        public string VersionName { get; private set; }

        /// <summary>
        /// Constructor to pass the name of the version
        /// </summary>
        /// <param name="versionName">Version</param>
        public AACFileVersionAttribute(string versionName)
        { 
            VersionName = versionName;
        }
    }

    /// <summary>
    /// Binary serialization only of properties
    /// </summary>
    internal static class AACBinarySignature
    {
        /// <summary>
        /// IsValidSignature accepts only public fields that carry AACFileVersion, so every new
        /// signature constant needs this attribute and a value distinct from the others.
        /// </summary>
        [AACFileVersion("AACBinarySignatureOne")]
        public const int AACBinarySignatureOne      = 168430593;        // 00001010_00001010_00001010_00000001
                                                                        //     10      10      10          01

        //NOTE: when building again with some format that's not AAC, this method might return bogus stuff
        /// <summary>
        /// Checks that the signature is valid
        /// </summary>
        /// <param name="signature">Signature to check</param>
        /// <returns>Is valid or not</returns>
        public static bool IsValidSignature(int signature)
        {
            // GetMembers returns public members only. A non-public constant is never checked, even
            // with the attribute.
            Type type = typeof(AACBinarySignature);
            foreach (var member in type.GetMembers())
            {
                var attr = member.GetCustomAttributes(typeof(AACFileVersionAttribute), false);
                var valid = attr.Where(obj => obj is AACFileVersionAttribute).Select(obj => obj as AACFileVersionAttribute).ToList();
                if (valid != null && valid.Count > 0)
                {
                    // Put the attribute only on int fields. On a method or property, GetField
                    // returns null and this line throws. On a field of another type, the cast
                    // throws. The GetValue argument is ignored because constants are static.
                    int val = (int)type.GetField(member.Name).GetValue(member);
                    if (val == signature)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Provides suppport for serializers. Marks what data/serialization versions are supported by the class/interface
    /// </summary>
    internal class BinaryVersionAttribute : Attribute
    {
        /// <summary>
        /// Supported versions in binary serialization
        /// </summary>
        public short[] SuppportedVersions { get; private set; }
        /// <summary>
        /// Constructor taking the list of supported versions
        /// </summary>
        public BinaryVersionAttribute(params short[] values)
        {
            // The params array is stored as passed; it is not copied.
            SuppportedVersions = values;
        }
    }

    /// <summary>
    /// Provides serialization support for serializers. Mark specific classes that support certain serializers
    /// </summary>
    internal class SerializerSupportAttribute : Attribute
    {
        /// <summary>
        /// Serializers supported by the class/interface
        /// </summary>
        public Type[] SuppportedSerializers { get; private set; }

        public SerializerSupportAttribute(params Type[] values)
        {
            SuppportedSerializers = values;
        }
    }

    /// <summary>
    /// Provides serialization support for specific headers
    /// </summary>
    internal class HeaderSupportAttribute : Attribute
    {
        /// <summary>
        /// Serializers supported by the class/interface
        /// </summary>
        public Type[] SuppportedSerializers { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="values"></param>
        public HeaderSupportAttribute(params Type[] values)
        {
            SuppportedSerializers = values;
        }
    }
}
