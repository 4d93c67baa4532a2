/*
 * Turns an object's data-member properties into a tagged binary record and reads such records back
 * into objects. Serialize writes the object's type tag, then, for each readable contract property,
 * a type tag, a property-name tag and, unless the tag marks null, the value. Nested contracts are
 * written as a length-prefixed record produced by calling Serialize again. The Deserialize
 * overloads create or take a target object and read property records up to a given absolute stream
 * position, recursing through ReadContract for nested records. Tags are mapped in both directions
 * through the helper built from the header, and properties missing from the target go to
 * ErrorReporter or cause an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Nokia.InAppAnalytics.Internal.Exceptions;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Serialization.Binary.Interfaces;

namespace Nokia.InAppAnalytics.Internal.Serialization.Binary.Implementation
{
    /// <summary>
    /// Version 1 of AAC Data Serializer - persists and reads data in easily readable binary format
    /// </summary>
    [BinaryVersion(1)]
    internal class BinarySerializerV1 : IBinarySerializationSupport
    {
        /// <summary>
        /// Built from the header; every tag mapping in both directions goes through it.
        /// </summary>
        private BinarySerializationHelpers SerializationHelper { get; set; }

        public BinarySerializerV1(IBinarySerializerHeader header)
        {
            if (header == null)
            {
                throw new SerializationArgumentNullException("header");
            }

            this.SerializationHelper = new BinarySerializationHelpers(header);
        }

        /// <summary>
        /// Optional. When left null, a property that is present in the stream but absent from the
        /// target makes deserialization throw.
        /// </summary>
        public ISerializationErrorReporter ErrorReporter { get; set; }

        #region Serialization Methods

        // Layout: <TypeTag<DataContract>><(ClassMetaData<PropertyMetaData<Value>>)...>
        public byte[] Serialize(object dataObject)
        {
            // Only properties may be null; the root object itself must exist.
            if (dataObject == null)
            {
                throw new SerializationArgumentNullException("dataObject");
            }

            // Properties are written in the order this list gives them, but the reader looks each
            // one up by name, so order does not matter when reading.
            List<System.Reflection.PropertyInfo> contract = ReflectionHelpers.GetDataMemberProperties(dataObject.GetType());

            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bWriter = new BinaryWriter(ms))
            {
                // <TypeTag>
                bWriter.Write(this.SerializationHelper.MapTypeTag(dataObject.GetType(), dataObject,
                                                    BinarySerializationHelpers.ValueValidation.DisallowNull));

                // <TypeMeta>
                foreach (PropertyInfo p in contract)
                {
                    // Write-only properties are skipped entirely: no tag, no name and no value are
                    // written.
                    if (p.CanRead)
                    {
                        object objectData = p.GetValue(dataObject, null);
                        // The tag comes from the declared property type and the current value;
                        // whether it marks null decides below whether any value bytes follow.
                        short typeTag = this.SerializationHelper.MapTypeTag(p.PropertyType, objectData,
                                                        BinarySerializationHelpers.ValueValidation.AllowNull);

                        bWriter.Write(typeTag);
                        // The name tag comes right after the type tag, and the reader expects them
                        // in that order.
                        bWriter.Write(this.SerializationHelper.MapPropertyNameTag(p.Name));

                        // A null-tagged property is only its two tags; the reader assigns null and
                        // moves on without reading a value.
                        if (!BinarySerializerTagManager.IsNullValue(typeTag))
                        {
                            // <Value>
                            if (ReflectionHelpers.IsPrimitive(p.PropertyType))
                            {
                                BinarySerializationHelpers.WritePrimitive(bWriter, objectData);
                            }
                            else if (ReflectionHelpers.IsEnumerator(p.PropertyType))
                            {
                                // Enums are stored by name as a string, which the reader parses
                                // case-insensitively.
                                BinarySerializationHelpers.WritePrimitive(bWriter, objectData.ToString());
                            }
                            else if (ReflectionHelpers.IsDataContract(p.PropertyType))
                            {
                                // Nested contract: the recursive call yields a full record,
                                // including its own type tag, and the Int32 length in front lets
                                // ReadContract find where that record ends.
                                var binaryData = this.Serialize(objectData);
                                bWriter.Write(binaryData.Length);
                                bWriter.Write(binaryData);
                            }
                            else if (typeof(IList).IsAssignableFrom(p.PropertyType))
                            {
                                // Only generic lists are accepted; a list type without generic
                                // arguments is rejected.
                                Type[] generics = p.PropertyType.GetGenericArguments();
                                if (generics == null || generics.Length == 0)
                                {
                                    throw new SerializationNotSupportedException("Invalid list dimension");
                                }
                                // Elements are written as nested records only when the first
                                // generic argument is a contract; otherwise each element goes
                                // through WritePrimitive.
                                bool isContract = p.PropertyType.IsGenericType ? ReflectionHelpers.IsDataContract(generics[0]) : false;
                                ICollection list = (ICollection)objectData;

                                // <Length><Length * (Value)>
                                BinarySerializationHelpers.WritePrimitive(bWriter, list.Count);
                                if (list != null)
                                {
                                    foreach (var val in list)
                                    {
                                        // Each element carries its own type tag, so lists of mixed
                                        // runtime types read back element by element. A null element
                                        // carries the list's element type tagged as null, and no value.
                                        bWriter.Write(this.SerializationHelper.MapTypeTag(val != null ? val.GetType() : generics[0], val,
                                            BinarySerializationHelpers.ValueValidation.AllowNull));
                                        if (val == null)
                                        {
                                            continue;
                                        }
                                        if (isContract)
                                        {
                                            var binaryData = this.Serialize(val);
                                            bWriter.Write(binaryData.Length);
                                            bWriter.Write(binaryData);
                                        }
                                        else
                                        {
                                            BinarySerializationHelpers.WritePrimitive(bWriter, val);
                                        }
                                    }
                                }
                            }
                            else if (typeof(IDictionary).IsAssignableFrom(p.PropertyType))
                            {
                                Type[] generics = p.PropertyType.GetGenericArguments();
                                // Only dictionaries with exactly two generic arguments and a
                                // string-compatible key type are written.
                                if (generics == null || generics.Length != 2 || !typeof(string).IsAssignableFrom(generics[0]))
                                {
                                    throw new SerializationNotSupportedException("Invalid dictionary construction");
                                }

                                IDictionary pairs = (IDictionary)objectData;

                                // <Dictionary.Count><Dictionary.Count * (Key{Name:String}<Value>)>
                                BinarySerializationHelpers.WritePrimitive(bWriter, pairs.Count);

                                foreach (var key in pairs.Keys)
                                {
                                    var value = pairs[key];
                                    // Keys are written through ToString and read back as strings.
                                    bWriter.Write(key.ToString());
                                    // Each value carries a tag for its runtime type, so the reader
                                    // can pick the right primitive reader for every entry.
                                    bWriter.Write(this.SerializationHelper.MapTypeTag(value.GetType(), value,
                                        BinarySerializationHelpers.ValueValidation.AllowNull));
                                    BinarySerializationHelpers.WritePrimitive(bWriter, value);
                                }
                            }
                            else
                            {
                                // A property type that fits none of the branches stops
                                // serialization with an exception.
                                throw new SerializationNotSupportedException(string.Format(
                                    "Invalid object, not a contract: {0} : is class {1}"
                                    , p.PropertyType.Name, p.PropertyType.IsClass));
                            }
                        }
                        // Leave property unassigned, and do not read or write any more info in case of Type.Nul-ness
                    }
                    // Do not encode write-only properties, all further information is omitted
                }

                // The result is the complete record: the root type tag followed by all property
                // records.
                return ms.ToArray();
            }
        }

        #endregion Serialization Methods

        #region DeSerialization Methods

        //Layout: <TypeTag<ClassMetaData<PropertyMetaData<Value>>...>>
        public object Deserialize(byte[] dataObject, Type objectType)
        {
            #region Validate Input

            // An empty array is rejected like null, because a record needs at least its type tag.
            if (dataObject == null || dataObject.Length == 0)
            {
                throw new SerializationArgumentNullException("dataObject");
            }

            if (objectType == null)
            {
                throw new SerializationArgumentNullException("objectType");
            }

            #endregion Validate Input

            using (MemoryStream ms = new MemoryStream(dataObject))
            using (BinaryReader bReader = new BinaryReader(ms))
            {
                // The whole array is one record, so the end position passed down is the stream
                // length.
                return this.Deserialize(bReader, objectType, ms.Length);
            }
        }

        public object Deserialize(BinaryReader bReader, Type objectType, long dataLength)
        {
            #region Input Validation

            if (objectType == null)
            {
                throw new SerializationArgumentNullException("objectType");
            }

            #endregion Input Validation

            // Activator.CreateInstance needs a public parameterless constructor on the target
            // type.
            object packedObject = Activator.CreateInstance(objectType);
            this.Deserialize(bReader, packedObject, dataLength);

            return packedObject;
        }

        public object Deserialize(BinaryReader bReader, object objectSink, long dataLength)
        {
            #region Input Validation

            if (bReader == null)
            {
                throw new SerializationArgumentNullException("bReader");
            }

            if (objectSink == null)
            {
                throw new SerializationArgumentNullException("objectSink");
            }

            // dataLength is an absolute end position in the stream, not a byte count, and it may
            // not lie beyond the stream's end.
            if (bReader.BaseStream.Length < dataLength)
            {
                throw new SerializationArgumentOutOfRangeException("dataLength");
            }

            #endregion Input Validation

            // Read Header
            Type objSinkType = objectSink.GetType();

            //Read Header
            // <TypeTag>...
            short typeTag = bReader.ReadInt16();
            // The first Int16 of every record, including nested ones, is the stored object's type
            // tag.
            Type sourceType = this.SerializationHelper.MapTypeByTag(typeTag);
            if (sourceType == null)
            {
                throw new AnalyticsSerializationException("Invalid type in formatted data - expected type: " + objSinkType);
            }

            // Ensure objectSink and sourceType are the same or related types
            // Note: this restriction can be loosened but doing so could yield undesired results and is generally inadvisable
            if (!objSinkType.IsAssignableFrom(sourceType))
            {
                // The sink must be the stored type or a base of it: a record of a derived class
                // can be read into a base-class object, but not the reverse.
                throw new SerializationNotSupportedException(string.Format("Types are not aligned - expected: {0}, actual: {1}", sourceType, objSinkType));
            }

            // <ClassMetaData
            List<PropertyInfo> contract = ReflectionHelpers.GetDataMemberProperties(objSinkType);
            // The non-generic IDictionary indexer returns null for an absent name, which is how
            // found becomes false below instead of a lookup exception.
            IDictionary contractMap = contract.ToDictionary(x => x.Name, x => x);

            // Reads property records until the end position; for nested records this is the end
            // computed in ReadContract, so the loop stops exactly where the parent's next record
            // begins.
            while (bReader.BaseStream.Position < dataLength)
            {
                // ...<PropertyMetaData...>
                short propertyTypeTag = bReader.ReadInt16();
                Type propertyType = this.SerializationHelper.MapTypeByTag(propertyTypeTag);
                if (propertyType == null)
                {
                    throw new SerializationNotSupportedException("The requested type is not present in the stream");
                }

                // The name tag follows the type tag, matching the write order.
                string propertyName = this.SerializationHelper.MapPropertyNameByTag(bReader.ReadInt16());
                if (string.IsNullOrEmpty(propertyName))
                {
                    throw new SerializationNotSupportedException("The requested property is not present in the stream");
                }

                PropertyInfo propertyInfo = contractMap[propertyName] as PropertyInfo;
                bool found = propertyInfo != null;

                // Assign Null value if tagged as such
                if (BinarySerializerTagManager.IsNullValue(propertyTypeTag))
                {
                    // Null-tagged records carry no value bytes, so nothing more is read for this
                    // property.
                    this.AssignPropertyValueWithReadOnlyPropertyTolerance(objectSink, found, propertyName, propertyInfo, null);
                    continue;
                }

                // ...<Value)...
                if (ReflectionHelpers.IsPrimitive(propertyType))
                {
                    object value = BinarySerializationHelpers.ReadPrimative(bReader, propertyType);
                    this.AssignPropertyValueWithReadOnlyPropertyTolerance(objectSink, found, propertyName, propertyInfo, value);
                }
                else if (ReflectionHelpers.IsEnumerator(propertyType))
                {
                    // Enum values arrive as their name string and are parsed case-insensitively.
                    string eVal = BinarySerializationHelpers.ReadPrimative(bReader, typeof(string)).ToString();
                    object enumType = Enum.Parse(propertyType, eVal, true);
                    this.AssignPropertyValueWithReadOnlyPropertyTolerance(objectSink, found, propertyName, propertyInfo, enumType);
                }
                else if (ReflectionHelpers.IsDataContract(propertyType))
                {
                    object subObject = null;
                    if (!found)
                    {
                        // The nested record is still read into a fresh object below, which keeps
                        // the stream aligned for the next record; the value then goes to
                        // ReportMissingProperty.
                        LoggingManager.Warn("Property: {0} not found on object: {1}", propertyName, sourceType);
                    }
                    else if (found && propertyInfo.CanRead)
                    {
                        subObject = propertyInfo.GetValue(objectSink, null);
                    }

                    // An existing sub-object is filled in place and keeps its identity; its
                    // properties that the stream does not mention keep their current values.
                    if (subObject != null)
                    {
                        // Read directly into object
                        this.ReadContract(bReader, subObject);
                    }
                    else
                    {
                        subObject = this.ReadContract(bReader, propertyType);
                        this.AssignPropertyValueWithReadOnlyPropertyTolerance(objectSink, found, propertyName, propertyInfo, subObject);
                    }
                }
                else if (typeof(IList).IsAssignableFrom(propertyType))
                {
                    int length = bReader.ReadInt32();
                    // The list instance is created from the type stored in the stream, not from
                    // the target property's type.
                    IList collection = (IList)Activator.CreateInstance(propertyType);

                    for (int i = 0; i < length; ++i)
                    {
                        short valTag = bReader.ReadInt16();
                        Type valType = this.SerializationHelper.MapTypeByTag(valTag);
                        // A null-tagged element has no value bytes and is added as null.
                        if (BinarySerializerTagManager.IsNullValue(valTag))
                        {
                            collection.Add(null);
                        }
                        else if (ReflectionHelpers.IsDataContract(valType))
                        {
                            object element = this.ReadContract(bReader, valType);
                            collection.Add(element);
                        }
                        else
                        {
                            collection.Add(BinarySerializationHelpers.ReadPrimative(bReader, valType));
                        }
                    }

                    this.AssignPropertyValueWithReadOnlyPropertyTolerance(objectSink, found, propertyName, propertyInfo, collection);
                }
                else if (typeof(IDictionary).IsAssignableFrom(propertyType))
                {
                    int length = bReader.ReadInt32();
                    // As with lists, the instance comes from the stream's type unless the
                    // migration below replaces it.
                    IDictionary dict = (IDictionary)Activator.CreateInstance(propertyType);

                    Type[] genericTypes = propertyType.GetGenericArguments();
                    // When the target property is missing, the stream's own argument types stand
                    // in, so the migration branch cannot be reached and propertyInfo is non-null
                    // inside it.
                    Type[] tarTypes = found ? propertyInfo.PropertyType.GetGenericArguments() : genericTypes;

                    // Key types must match
                    if (genericTypes[0] != tarTypes[0] || !typeof(string).IsAssignableFrom(genericTypes[0]))
                    {
                        throw new SerializationNotSupportedException("Dictionary types MUST be string keyed");
                    }

                    // Modify target type in case of migration from <string, string> to <string, object>
                    if (genericTypes[1] != tarTypes[1])
                    {
                        // Every type is assignable to object, so the test that decides is whether
                        // the stream's value type is string: a stream <string,string> read into a
                        // <string,object> property creates the dictionary from the property's own
                        // type instead.
                        if (!typeof(string).IsAssignableFrom(genericTypes[1])
                            || !typeof(object).IsAssignableFrom(tarTypes[1]))
                        {
                            throw new SerializationNotSupportedException("Binary deserializer only upgrades from <string,string> to <string,object>");
                        }

                        dict = (IDictionary)Activator.CreateInstance(propertyInfo.PropertyType);
                    }

                    // Streamed Object values will always be strings or primitives
                    for (int count = 0; count < length; ++count)
                    {
                        // Each entry is a key string, a value type tag, then the value.
                        string key = bReader.ReadString();
                        short val = bReader.ReadInt16();
                        Type valType = this.SerializationHelper.MapTypeByTag(val);

                        // Values must be primitive or string; a tag that maps to a contract type,
                        // for example, throws and names the key.
                        if (!valType.IsPrimitive && !typeof(string).IsAssignableFrom(valType))
                        {
                            throw new SerializationNotSupportedException(string.Format("Invalid dictionary data - key: {0}", key));
                        }

                        dict.Add(key, BinarySerializationHelpers.ReadPrimative(bReader, valType));
                    }

                    this.AssignPropertyValueWithReadOnlyPropertyTolerance(objectSink, found, propertyName, propertyInfo, dict);
                }
            }

            // Returns the same sink it was given, now filled in.
            return objectSink;
        }

        /// <summary>
        /// Creates an empty instance of the nested type and then fills it from the stream.
        /// </summary>
        private object ReadContract(BinaryReader bReader, Type classType)
        {
            object objectSink = Activator.CreateInstance(classType);
            this.ReadContract(bReader, objectSink);

            return objectSink;
        }

        // <Length(Byte Offset to End of Record)><Data...>
        private void ReadContract(BinaryReader bReader, object objectSink)
        {
            if (objectSink == null)
            {
                throw new SerializationArgumentNullException("objectSink");
            }

            // C# evaluates left to right, so ReadInt32 runs first and Position is already past the
            // length prefix: a length of 20 read when the stream then stands at 10 gives an end of
            // 30.
            long endOfRecordIndex = bReader.ReadInt32() + bReader.BaseStream.Position;
            this.Deserialize(bReader, objectSink, endOfRecordIndex);
        }

        private void ReportMissingProperty(object parentObject, string propertyName, object propertyValue)
        {
            if (ErrorReporter != null)
            {
                // The reporter receives the value that could not be placed, and reading continues
                // with the next record.
                ErrorReporter.ReportMissingProperty(parentObject, propertyName, propertyValue);
                return;
            }

            // Without a reporter, a missing property ends deserialization.
            throw new SerializationNotSupportedException("The property " + propertyName + " was not found in " + parentObject.GetType().Name + " and there is no error handler");
        }

        private void AssignPropertyValueWithReadOnlyPropertyTolerance(object objectSink, bool propertyFoundOnParent, string propertyName,
                                            PropertyInfo property, object objectValue)
        {
            // A missing property is reported instead of assigned.
            if (!propertyFoundOnParent)
            {
                this.ReportMissingProperty(objectSink, propertyName, objectValue);
                return;
            }

            bool writable = property.CanWrite;
            if (!writable)
            {
                // A property with neither getter nor setter cannot be compared, so it throws.
                if (!property.CanRead)
                {
                    throw new SerializationInvalidOperationException(string.Format("Property: {0} can neither be read nor written to", property.Name));
                }

                // Read-only properties are not set; instead their current value must match what
                // was read. A current 5 with a stored 5 passes silently, while a stored 6 throws.
                object value = property.GetValue(objectSink, null);
                bool equals = false;

                // Deserialization Safety - do not overwrite readonly data that does not already match deserialized value
                if (value != null)
                {
                    // Values count as equal when Equals says so or when their hash codes match.
                    equals = objectValue.Equals(value) || objectValue.GetHashCode() == value.GetHashCode();
                }
                else if (value == null && objectValue == null)
                {
                    // A null current value passes only when the stored value is null too.
                    equals = true;
                }

                if (!equals)
                {
                    throw new SerializationInvalidOperationException(string.Format("Property: {0} cannot be modified but its value does not match persistent state", property.Name));
                }

                // Property readonly - Skip Property modification
            }
            else
            {
                // Property is present - update as usual
                property.SetValue(objectSink, objectValue, null);
            }
        }
        #endregion DeSerialization Methods
    }
}
