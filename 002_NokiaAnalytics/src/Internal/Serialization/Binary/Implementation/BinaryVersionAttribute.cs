/*
 * Defines four attributes that can be placed on classes to carry metadata: a version name, a list
 * of supported short version numbers, and two lists of types. Each constructor stores its argument
 * in a property that only the attribute itself can set.
 */
using System;

namespace Nokia.Analytics.Internal.Serialization.Binary.Implementation {
    /// <summary>
    /// AAC File / Event version attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class AACFileVersionAttribute : Attribute {
        public string VersionName { get; private set; }

        public AACFileVersionAttribute(string versionName) {
            this.VersionName = versionName;
        }
    }
    
    /// <summary>
    /// Binary Version attribute. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class BinaryVersionAttribute : Attribute {     
        public short[] SuppportedVersions { get; private set; }

        public BinaryVersionAttribute(params short[] values) {
            // Called with no arguments, params gives an empty array rather than null; the caller's
            // array reference is kept, not copied.
            this.SuppportedVersions = values;
        }
    }

    /// <summary>
    /// Serializer supported attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class SerializerSupportAttribute : Attribute {
        public Type[] SuppportedSerializers { get; private set; }

        public SerializerSupportAttribute(params Type[] values) {
            this.SuppportedSerializers = values;
        }
    }

    /// <summary>
    /// Header version attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class HeaderSupportAttribute : Attribute {
        public Type[] SuppportedSerializers { get; private set; }

        public HeaderSupportAttribute(params Type[] values) {
            // This has the same property name and shape as SerializerSupportAttribute, but it is a
            // separate attribute, so each one is read on its own.
            this.SuppportedSerializers = values;
        }
    }
}
