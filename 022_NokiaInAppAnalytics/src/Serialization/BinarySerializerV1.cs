using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Nokia.InAppAnalytics.Serialization;

namespace Nokia.InAppAnalytics.Serialization
{
    /// <summary>
    /// Format version 1. A stream holds the object's type tag, then for each property a type tag, a
    /// name tag and the value. Nested contracts carry an Int32 byte length before their bytes.
    /// </summary>
    [BinaryVersion(1)]
    internal class BinarySerializerV1 : IBinarySerializationSupport
    {
        private BinarySerializationHelpers SerializationHelper { get; set; }

        /// <summary>
        /// Constructor. Builds the helper with the specified file header
        /// </summary>
        /// <param name="header">Header configuration to use when serializing/deserializing</param>
        /// <exception cref="ArgumentNullException">On invalid header</exception>
        public BinarySerializerV1(IBinarySerializerHeader header)
        {
            if (header == null)
            {
                throw new ArgumentNullException("header");
            }
            SerializationHelper = new BinarySerializationHelpers(header);
        }

        /// <summary>
        /// Serializes the <paramref name="dataObject"/> to an array of bytes
        /// </summary>
        /// <param name="dataObject">Data model</param>
        /// <returns>Serialized data</returns>
        /// <exception cref="ArgumentNullException">On invalid objects</exception>
        /// <exception cref="NotSupportedException">Unsupported list or dictionary construction</exception>
        public byte[] Serialize(object dataObject)
        {
            if (dataObject == null)
            {
                throw new ArgumentNullException("dataObject");
            }

            // Property order does not matter for reading, because Deserialize finds each property
            // by its name tag.
            var dataProperties = ReflectionHelpers.GetDataMemberProperties(dataObject.GetType());
            using (MemoryStream mStream = new MemoryStream())
            {
                using (BinaryWriter bWriter = new BinaryWriter(mStream))
                {
                    // General approach
                    // Write the actual type, to retrieve it later on
                    // Foreach data member, write the name of the property and the type
                    // If the property is primitive write the value in the stream
                    // If the property is a collection, hard code what we support right now:
                    // *. another DataContract
                    // *. string
                    // *. string or enum based dictionaries
                    bWriter.Write(SerializationHelper.MapTypeTag(dataObject.GetType()));
                    foreach (var prop in dataProperties)
                    {
                        // skip properties that are not writable bacause the object might have been frozen/built only to be deserialized
                        if (prop.CanRead && prop.CanWrite)
                        {
                            // Write type of property
                            bWriter.Write(SerializationHelper.MapTypeTag(prop.PropertyType));

                            // Write name of property to be able to reconstruct
                            bWriter.Write(SerializationHelper.MapPropertyNameTag(prop.Name));

                            // Write the actuall value
                            object pObject = prop.GetValue(dataObject, null);
                            if (ReflectionHelpers.IsPrimitive(prop.PropertyType))
                            {
                                BinarySerializationHelpers.WritePrimitive(bWriter, pObject);
                            }
                            else if (ReflectionHelpers.IsEnumerator(prop.PropertyType))
                            {
                                // Enums are stored by name and parsed back ignoring case. Renaming
                                // an enum member makes data written earlier fail to parse.
                                BinarySerializationHelpers.WritePrimitive(bWriter, pObject.ToString());
                            }
                            else if (ReflectionHelpers.IsDataContract(prop.PropertyType))
                            {
                                // Writing the whole thing and storing the number of bytes that we have serialized
                                var result = pObject != null ? Serialize(pObject) : new byte[0];
                                // The length prefix lets ReadContract find where the nested object
                                // ends; a null nested object is written as length 0.
                                bWriter.Write(result.Length);
                                bWriter.Write(result);
                            }
                            else if (typeof(IList).IsAssignableFrom(prop.PropertyType))
                            {
                                // For lists (we support just simple types and DataContracts for now)
                                Type[] typeDimension = prop.PropertyType.GetGenericArguments();
                                if (typeDimension == null || typeDimension.Length == 0)
                                {
                                    throw new NotSupportedException("Invalid list dimension");
                                }

                                // Only generic lists whose element type is a DataContract get
                                // nested serialization; all other element types go through
                                // WritePrimitive. Each item's tag comes from its runtime type, so
                                // a null item throws.
                                bool isList = prop.PropertyType.IsGenericType ? ReflectionHelpers.IsDataContract(typeDimension[0]) : false;
                                ICollection list = (ICollection)pObject;
                                // A null list is written as count 0 and reads back as an empty
                                // list, not as null.
                                BinarySerializationHelpers.WritePrimitive(bWriter, list != null ? list.Count : 0);
                                if (list != null)
                                {
                                    foreach (var item in list)
                                    {
                                        // Write the type of the item
                                        bWriter.Write(SerializationHelper.MapTypeTag(item.GetType()));

                                        // Write the item
                                        if (isList)
                                        {
                                            var result = Serialize(item);
                                            bWriter.Write(result.Length);
                                            bWriter.Write(result);
                                        }
                                        else
                                        {
                                            BinarySerializationHelpers.WritePrimitive(bWriter, item);
                                        }
                                    }
                                }
                            } //End list
                            else if (typeof(IDictionary).IsAssignableFrom(prop.PropertyType))
                            {
                                // For dictionaries (we support just <key,value> pairs with keys being strings and values primitives)
                                Type[] typeDimension = prop.PropertyType.GetGenericArguments();
                                if (typeDimension == null || typeDimension.Length != 2 ||
                                    !typeof(String).IsAssignableFrom(typeDimension[0]))
                                {
                                    throw new NotSupportedException("Invalid dictionary construction");
                                }

                                // A null dictionary throws at Count, and a null value throws at
                                // GetType. The reader accepts only primitive or string values.
                                IDictionary list = (IDictionary)pObject;

                                //Write the number of items
                                BinarySerializationHelpers.WritePrimitive(bWriter, list.Count);

                                // Keys use BinaryWriter's length-prefixed string, not
                                // WritePrimitive, to match ReadString on the reading side.
                                foreach (string key in list.Keys)
                                {
                                    // Write key
                                    bWriter.Write(key.ToString());

                                    // Write the type of the value
                                    bWriter.Write(SerializationHelper.MapTypeTag(list[key].GetType()));

                                    // Write the item
                                    BinarySerializationHelpers.WritePrimitive(bWriter, list[key]);
                                }
                            } //End dictionary
                        }  // End Serialization
                    } //End foreach
                }

                //Return what we have in memory stream
                byte[] outputValue = mStream.ToArray();

                return outputValue;
            }
        }

        /// <summary>
        /// Deserializes the <paramref name="dataObject"/> into an object of <paramref name="objectType"/>
        /// </summary>
        /// <param name="dataObject">Serialized data</param>
        /// <param name="objectType">The type of the serialized object</param>
        /// <returns>Serialized data in object format</returns>
        /// <exception cref="ArgumentNullException">On invalid objects</exception>
        /// <exception cref="ArgumentOutOfRangeException">Invalid set on the serialization structure</exception>
        public object Deserialize(byte[] dataObject, Type objectType)
        {
            // An empty array is rejected the same way as null.
            if (dataObject == null || dataObject.Length == 0)
            {
                throw new ArgumentNullException("dataObject");
            }
            if (objectType == null)
            {
                throw new ArgumentNullException("objectType");
            }

            MemoryStream mStream = new MemoryStream(dataObject);
            BinaryReader bReader = new BinaryReader(mStream);
            try
            {
                // At the top level the object ends at the end of the stream.
                return Deserialize(bReader, objectType, mStream.Length);
            }
            finally
            {
                mStream.Dispose();
                bReader.Dispose();
            }
        }

        /// <summary>
        /// Deserializes from the <paramref name="bReader"/> the object of <paramref name="objectType"/> and <paramref name="dataLength"/>
        /// </summary>
        /// <param name="bReader">Binary reader</param>
        /// <param name="objectType">The type of the serialized object</param>
        /// <param name="dataLength">Serialized data length</param>
        /// <returns>Deserialized object</returns>
        public object Deserialize(BinaryReader bReader, Type objectType, long dataLength)
        {
            if (bReader == null)
            {
                throw new ArgumentNullException("bReader");
            }
            if (objectType == null)
            {
                throw new ArgumentNullException("objectType");
            }
            // dataLength is the absolute stream position where this object ends, not a byte count.
            // ReadContract passes the current position plus the nested size.
            if (bReader.BaseStream.Length < dataLength)
            {
                throw new ArgumentOutOfRangeException("dataLength");
            }

            // objectType needs a public parameterless constructor. The instance is created before
            // the stored type tag is checked.
            object output = Activator.CreateInstance(objectType);

            // Reconstruction
            // Read the type of the output object
            // Based on the type read the name of the property (string) and the value (piece of code)
            // Construct the final object
            Type finalType = SerializationHelper.MapTypeByTag(bReader.ReadInt16());
            if (finalType == null)
            {
                throw new Exception("Invalid type in formatted data");
            }
            // The stored type may derive from objectType, but the instance and its property map
            // still come from objectType.
            if (!objectType.IsAssignableFrom(finalType))
            {
                throw new NotSupportedException("Types are not aligned");
            }
            var dataProperties = ReflectionHelpers.GetDataMemberProperties(objectType);
            if (dataProperties == null || dataProperties.Count == 0)
            {
                throw new NotSupportedException("Object has no properties to serailize");
            }
            // Through the non-generic IDictionary indexer, a missing name gives null instead of
            // throwing, which the check below relies on.
            IDictionary propertyMap = dataProperties.ToDictionary(x => x.Name, x => x);
            // No property count is stored. Reading goes on until the position reaches dataLength,
            // so a nested object must use exactly its prefixed length.
            while (bReader.BaseStream.Position < dataLength)
            {
                // Read the type of the property
                Type currPropType = SerializationHelper.MapTypeByTag(bReader.ReadInt16());
                if (currPropType == null)
                {
                    throw new NotSupportedException("The requested type is not present in the stream");
                }

                // Read the property name
                string currPropName = SerializationHelper.MapPropertyNameByTag(bReader.ReadInt16());
                if (string.IsNullOrEmpty(currPropName))
                {
                    throw new NotSupportedException("The requested property is not present in the stream");
                }

                // Find the current property in the property list of the type
                PropertyInfo foundPropWriter = propertyMap[currPropName] as PropertyInfo;
                if (foundPropWriter == null)
                {
                    throw new NotSupportedException("The property " + currPropName + " was not found in the property map");
                }

                // Process the current type
                if (ReflectionHelpers.IsPrimitive(currPropType))
                {
                    // Primitive we just dump the value on the property
                    foundPropWriter.SetValue(output, BinarySerializationHelpers.ReadPrimative(bReader, currPropType), null);
                }
                else if (ReflectionHelpers.IsEnumerator(currPropType))
                {
                    // Enum is stored as its name, parse it back
                    string enumStr = BinarySerializationHelpers.ReadPrimative(bReader, typeof(string)).ToString();
                    var enumValue = Enum.Parse(currPropType, enumStr, true);
                    foundPropWriter.SetValue(output, enumValue, null);
                }
                else if (ReflectionHelpers.IsDataContract(currPropType))
                {
                    // Reading it from the input stream and send it through a new deserializer
                    var newObject = ReadContract(bReader, currPropType);
                    foundPropWriter.SetValue(output, newObject, null);
                }
                else if (typeof(IList).IsAssignableFrom(currPropType))
                {
                    // Read the number of items that are in the serialized list
                    int itemsCount = bReader.ReadInt32();

                    // Construct the target list
                    IList target = (IList)Activator.CreateInstance(currPropType);
                    for (int i = 0; i < itemsCount; i++)
                    {
                        Type itemType = SerializationHelper.MapTypeByTag(bReader.ReadInt16());
                        // Each item is decoded according to its own stored tag, so items of mixed
                        // types are read back individually.
                        if (ReflectionHelpers.IsDataContract(itemType))
                        {
                            var newObject = ReadContract(bReader, itemType);

                            target.Add(newObject);

                        } // End datacontract
                        else
                        {
                            target.Add(BinarySerializationHelpers.ReadPrimative(bReader, itemType));

                        } // Simple item type

                    } // End list iteration

                    foundPropWriter.SetValue(output, target, null);

                }// End IList
                else if (typeof(IDictionary).IsAssignableFrom(currPropType))
                {
                    // Read the number of items that are in the serialized list
                    int itemsCount = bReader.ReadInt32();

                    // Construct the target dictionary
                    IDictionary target = (IDictionary)Activator.CreateInstance(currPropType);
                    for (int i = 0; i < itemsCount; i++)
                    {
                        // Read/Add KeyStatus
                        var Key = bReader.ReadString();
                        Type itemType = SerializationHelper.MapTypeByTag(bReader.ReadInt16());
                        // Only CLR primitives and strings are accepted as values. Decimal or
                        // DateTime values are rejected, and an unknown tag gives a null itemType,
                        // which throws here.
                        if (!itemType.IsPrimitive && !typeof(string).IsAssignableFrom(itemType))
                        {
                            throw new NotSupportedException("Invalid dictionary data");
                        }

                        target.Add(Key, BinarySerializationHelpers.ReadPrimative(bReader, itemType));
                    } // End dictionary iteration

                    foundPropWriter.SetValue(output, target, null);
                } //End property type deicison
            } //End iteration on serialized data

            return output;
        }

        private object ReadContract(BinaryReader bReader, Type propType)
        {
            if (bReader == null)
            {
                throw new ArgumentNullException("bReader");
            }
            if (propType == null)
            {
                throw new ArgumentNullException("propType");
            }

            // Construct the stream to be able to read that specific object; length 0 stands for null
            int serObjectLength = bReader.ReadInt32();
            if (serObjectLength == 0)
            {
                return null;
            }
            long serObjectByteSize = serObjectLength + bReader.BaseStream.Position;

            // Read the precise stream with the object, call the deserialize mechanism to reconstruct it
            return Deserialize(bReader, propType, serObjectByteSize);
        }
    }
}
