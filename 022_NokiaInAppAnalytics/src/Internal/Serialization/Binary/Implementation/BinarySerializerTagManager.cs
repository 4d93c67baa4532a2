/*
 * Assigns small Int16 tags to type names and property names so a binary stream can refer to them
 * by number, and turns tags back into types and names. A name gets the next free tag the first
 * time it is asked for and keeps that tag afterwards. Reverse lookups use inverted copies of the
 * two tables, built on first use. Externalize writes both tables, type table first, and
 * Internalize reads them back in that same order, replacing the current tables. A tag below zero
 * marks a null value and resolves to the same entry as its positive counterpart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Nokia.InAppAnalytics.Internal.Exceptions;
using System.Linq;

namespace Nokia.InAppAnalytics.Internal.Serialization.Binary.Implementation
{
    internal class BinarySerializerTagManager
    {
        #region Constructors

        /// <summary>
        /// Both counters start at 1 and are pre-incremented when read, so the first type tag and
        /// the first property tag handed out are both 2.
        /// </summary>
        public BinarySerializerTagManager()
        {
            this.TypeTable = new Dictionary<string, short>();
            this.PropertyNameTable = new Dictionary<string, short>();
            this.nextTypeTag = this.nextPropTag = 1;
        }

        #endregion

        #region Externally Facing Serializer API
        /// <summary>
        /// Only the sign carries the null marker and the magnitude still names the entry, which is
        /// why the reverse lookups take the absolute value. Zero does not count as null.
        /// </summary>
        public static bool IsNullValue(short tagType)
        {
            return tagType < 0;
        }

        public short GetTypeTag(Type type)
        {
            #region Parameter Validation

            if (type == null)
            {
                throw new SerializationArgumentNullException("type");
            }

            #endregion Parameter Validation

            // Primitives are keyed by their plain type name and other types by assembly-qualified
            // name, so the tag key and the later Type.GetType lookup use the same string.
            string qualifiedName = ReflectionHelpers.IsPrimitive(type) ? type.ToString() : type.AssemblyQualifiedName;

            if (this.TypeTable.ContainsKey(qualifiedName))
            {
                return this.TypeTable[qualifiedName];
            }

            // An unseen name consumes the next tag and records it, so repeated calls for the same
            // type return the same number: the first new type gets 2 and the next new one gets 3.
            short nextTag = this.NextTypeTag;
            this.TypeTable.Add(qualifiedName, nextTag);

            return nextTag;
        }

        public Type GetTypeByTag(short tag)
        {
            // The inverse table is built on the first reverse lookup from the entries present at
            // that moment, and later calls reuse it as it is.
            if (this.InvertedTypeTable == null)
            {
                this.InvertedTypeTable = this.TypeTable.Select(t => new { Value = t.Value, Key = t.Key })
                                                    .ToDictionary(t => t.Value, t => t.Key);
            }

            // Negative tags indiciate NULL Value of their corresponding type
            short lookupTag = Math.Abs(tag);
            // A tag with no entry, whatever its sign, throws instead of returning null.
            if (!this.InvertedTypeTable.ContainsKey(lookupTag))
            {
                throw new SerializationTagOutOfRangeException("tag");
            }

            // Type.GetType returns null rather than throwing when the stored name cannot be
            // resolved.
            return Type.GetType(this.InvertedTypeTable[lookupTag]);
        }

        public short GetPropertyNameTag(string propName)
        {
            #region Parameter Validation

            // Empty names are rejected together with null.
            if (string.IsNullOrEmpty(propName))
            {
                throw new SerializationArgumentNullException("propName");
            }

            #endregion Parameter Validation

            if (this.PropertyNameTable.ContainsKey(propName))
            {
                return this.PropertyNameTable[propName];
            }

            short nextTag = this.NextPropTag;
            this.PropertyNameTable.Add(propName, nextTag);

            return nextTag;
        }

        public string GetPropertyNameByTag(short tag)
        {
            // Cached on first use from the current property table, in the same way as the inverse
            // type table.
            if (this.InvertedPropertyNameTable == null)
            {
                this.InvertedPropertyNameTable = this.PropertyNameTable.Select(t => new { Value = t.Value, Key = t.Key })
                                                    .ToDictionary(t => t.Value, t => t.Key);
            }

            // Negative tags indiciate NULL Value of their corresponding type
            short lookupTag = Math.Abs(tag);
            if (!this.InvertedPropertyNameTable.ContainsKey(lookupTag))
            {
                throw new SerializationTagOutOfRangeException("tag");
            }

            return InvertedPropertyNameTable[lookupTag];
        }

        /// <summary>
        /// The type table is written before the property table, and Internalize reads them in that
        /// order.
        /// </summary>
        public void Externalize(BinaryWriter writer)
        {
            this.Externalize(writer, this.TypeTable);
            this.Externalize(writer, this.PropertyNameTable);
        }

        public void Internalize(BinaryReader reader)
        {
            // The current tables supply the expected dictionary type through GetType(), so they
            // must be non-null when this runs; the constructor ensures that.
            this.TypeTable = this.Internalize(reader, TypeTable.GetType());
            this.PropertyNameTable = this.Internalize(reader, PropertyNameTable.GetType());
        }

        #endregion

        #region Internalized Properties

        /// <summary>
        /// Pre-increment: returns the counter after adding one to it.
        /// </summary>
        private short NextTypeTag
        {
            get
            {
                return ++this.nextTypeTag;
            }
        }
        private short nextTypeTag;

        private Dictionary<string, short> TypeTable
        {
            get
            {
                return typeTable;
            }
            set
            {
                typeTable = value;
            }
        }
        private Dictionary<string, short> typeTable;

        private Dictionary<short, string> InvertedTypeTable
        {
            get;
            set;
        }

        private short NextPropTag
        {
            get
            {
                return ++nextPropTag;
            }
        }
        private short nextPropTag;

        private Dictionary<string, short> PropertyNameTable
        {
            get
            {
                return propertyNameTable;
            }
            set
            {
                propertyNameTable = value;
            }
        }
        private Dictionary<string, short> propertyNameTable;

        private Dictionary<short, string> InvertedPropertyNameTable
        {
            get;
            set;
        }

        #endregion

        #region Internalize/Externalize Helper Methods

        private void Externalize(BinaryWriter writer, Dictionary<string, short> dictionary)
        {
            // Each table starts with the dictionary's full type name, which Internalize checks,
            // followed by the entry count and then key string and Int16 tag pairs.
            writer.Write(dictionary.GetType().FullName);
            BinarySerializationHelpers.WritePrimitive(writer, dictionary.Count);

            foreach (KeyValuePair<string, short> entry in dictionary)
            {
                writer.Write(entry.Key);
                writer.Write(entry.Value);
            }
        }

        private Dictionary<string, short> Internalize(BinaryReader reader, Type expectedType)
        {
            // A stored type name that cannot be resolved, or a type unrelated to the expected one,
            // stops the read with an exception before any entries are consumed.
            Type priorDictionaryType = Type.GetType(reader.ReadString());
            if (priorDictionaryType == null || !priorDictionaryType.IsAssignableFrom(expectedType))
            {
                throw new SerializationNotSupportedException(string.Format("Table mismatch - expected type: {0}, actual type: {1}", expectedType, priorDictionaryType));
            }

            int numRecords = reader.ReadInt32();
            // A count of zero or below reads no records; the capacity floor of 1 keeps the
            // Dictionary constructor from throwing on a negative count.
            Dictionary<string, short> recovered = new Dictionary<string, short>(Math.Max(1, numRecords));
            for (int recordCount = 0; recordCount < numRecords; ++recordCount)
            {
                string key = reader.ReadString();
                short value = reader.ReadInt16();
                // Add throws on a repeated key, so a stream that lists the same name twice fails
                // instead of overwriting the earlier entry.
                recovered.Add(key, value);
            }

            return recovered;
        }
        #endregion
    }
}
