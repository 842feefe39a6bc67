/*
 * Converts between protocol buffer wire data and plain .NET objects by reflection. Decoding
 * creates or takes a target object and picks its field table: the object's own ProtoCreateHelpers
 * result, else a registered table, else one built from its properties by CreateHelpers. It then
 * reads the fields with ProtoReader and stores each through a property accessor, growing arrays
 * and lists for repeated fields and recursing for nested messages. Encoding walks a field table,
 * skips empty or default optional values, writes each value with ProtoWriter by its declared type,
 * recursing for nested messages, and appends any uninterpreted fields last. Field tables for all
 * types live in one static Hashtable shared by registration and reflection.
 */
using ProtoBuffer.Serialization;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ProtoBuffer {
    /// <summary>
    /// ProtoFactory is factory class for protocol buffers messages.
    /// </summary>
    public class ProtoFactory {
        /// <summary>
        /// Create message from a byte array.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="messageType"></param>
        /// <param name="messageData"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static T CreateMessage<T>(Type messageType, byte[] messageData, int max = 0) {
            // A max of 0 means the whole array; any other value exposes only the first max bytes.
            // For example, a 100-byte array with max 40 gives a stream over bytes 0 to 39. The
            // stream is read-only and is disposed as soon as decoding returns.
            using (MemoryStream ms = new MemoryStream(messageData, 0, max == 0 ? messageData.Length : max, false)) {
                return ProtoFactory.CreateMessage<T>(messageType, ms, max);
            }
        }
        /// <summary>
        /// Same as the byte-array overload, but the window starts at the segment's Offset. A
        /// nonzero max replaces Count, so it is counted from Offset, not from the start of the
        /// backing array.
        /// </summary>
        public static T CreateMessage<T>(Type messageType, ArraySegment<byte> messageData, int max = 0)
        {
            using (MemoryStream ms = new MemoryStream(messageData.Array, messageData.Offset, max == 0 ? messageData.Count : max, false)) {
                return ProtoFactory.CreateMessage<T>(messageType, ms, max);
            }
        }
        /// <summary>
        /// Create message from a Stream.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="messageType"></param>
        /// <param name="stream"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static T CreateMessage<T>(Type messageType, Stream stream, int max = 0) {
            // messageType, not T, decides what is instantiated, so T can be a base class or
            // interface of it. The cast throws InvalidCastException when the instance is not a T,
            // and Activator needs a parameterless constructor on messageType.
            T message = (T)Activator.CreateInstance(messageType);
            ProtoFactory.CreateMessageCore<T>(message, stream);
            return message;
        }

        /// <summary>
        /// Create message frm a byte array.
        /// </summary>
        /// <param name="messageType"></param>
        /// <param name="messageData"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static object CreateMessage(Type messageType, byte[] messageData, int max = 0) {
            // Untyped counterpart of the byte-array path. Append and CreateOrResizeArray call it
            // to decode nested messages whose type is known only from a property at runtime,
            // always passing the whole array with max 0.
            using (MemoryStream ms = new MemoryStream(messageData, 0, max == 0 ? messageData.Length : max, false)) {
                return ProtoFactory.CreateMessage(messageType, ms, max);
            }
        }
        /// <summary>
        /// Segment variant of the untyped path. The window runs from Offset to Offset + Count, or
        /// from Offset to Offset + max when max is nonzero.
        /// </summary>
        public static object CreateMessage(Type messageType, ArraySegment<byte> messageData, int max = 0)
        {
            using (MemoryStream ms = new MemoryStream(messageData.Array, messageData.Offset, max == 0? messageData.Count : max, false)) {
                return ProtoFactory.CreateMessage(messageType, ms, max);
            }
        }
        /// <summary>
        /// Create message from a Stream.
        /// </summary>
        /// <param name="messageType"></param>
        /// <param name="stream"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static object CreateMessage(Type messageType, Stream stream, int max = 0) {
            object message = Activator.CreateInstance(messageType);
            // T is object here, so the core works entirely through the runtime type of the created
            // instance.
            ProtoFactory.CreateMessageCore<object>(message, stream);
            return message;
        }
        /// <summary>
        /// Fills a new instance from fields already parsed into ProtoFieldResult values, with no
        /// reader involved. Each result is matched by its number and stored through the property
        /// named by its name.
        /// </summary>
        public static object CreateMessage(Type messageType, ProtoFieldResult[] messageData, int max = 0)
        {
            object message = Activator.CreateInstance(messageType);
            ProtoFactory.CreateMessageCore<object>(message, messageData);
            return message;
        }

        /// <summary>
        /// Create message from a byte array.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="messageData"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static T CreateMessage<T>(byte[] messageData, int max = 0) {
            // Here the target type comes from T alone, and the Stream overload below creates it.
            using (MemoryStream ms = new MemoryStream(messageData, 0, max == 0 ? messageData.Length : max, false)) {
                return ProtoFactory.CreateMessage<T>(ms, max);
            }
        }
        public static T CreateMessage<T>(ArraySegment<byte> messageData, int max = 0)
        {
            using (MemoryStream ms = new MemoryStream(messageData.Array, messageData.Offset, max == 0? messageData.Count : max, false)) {
                return ProtoFactory.CreateMessage<T>(ms, max);
            }
        }

        /// <summary>
        /// Create message from a Stream.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="stream"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static T CreateMessage<T>(Stream stream, int max = 0) {
            // Activator.CreateInstance<T> needs a parameterless constructor on T; a struct T
            // starts from its default value.
            T message = Activator.CreateInstance<T>();
            ProtoFactory.CreateMessageCore<T>(message, stream);
            return message;
        }

        /// <summary>
        /// Read message from a byte array.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="messageData"></param>
        public static void ReadMessage<T>(T source, byte[] messageData) {
            // Fills an existing object instead of creating one. It always reads the whole array,
            // because this overload has no max parameter.
            using (MemoryStream ms = new MemoryStream(messageData, false)) {
                ProtoFactory.ReadMessage<T>(source, ms);
            }
        }
        /// <summary>
        /// Reads exactly Count bytes, starting at the segment's Offset, into the existing object.
        /// </summary>
        public static void ReadMessage<T>(T source, ArraySegment<byte> messageData)
        {
            using (MemoryStream ms = new MemoryStream(messageData.Array, messageData.Offset, messageData.Count, false)) {
                ProtoFactory.ReadMessage<T>(source, ms);
            }
        }
        /// <summary>
        /// Read message from a Stream.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="stream"></param>
        public static void ReadMessage<T>(T source, Stream stream) {
            // Because this decodes into a live object, repeated fields grow from whatever they
            // already hold. The PresentFieldList and UninterpretedFields lists are appended to
            // rather than replaced when the object exposes them through
            // IProtoSupportSerialization.
            ProtoFactory.CreateMessageCore<T>(source, stream);
        }

        /// <summary>
        /// Decodes the stream into source in place. Each read field is matched to a table entry by
        /// number and written through the property named by the field result; unmatched fields and
        /// all seen numbers go to AppendMeta at the end.
        /// </summary>
        private static void CreateMessageCore<T>(T source, Stream stream) {
            // The runtime type, not T, drives every lookup, so an object passed through a
            // base-typed T still maps its derived properties. A null source throws
            // ArgumentNullException.
            Type type = source?.GetType() is Type tmp ? tmp : throw new ArgumentNullException("source");

            IProtoSupportSerialization proto = source as IProtoSupportSerialization;
            // Table priority is the object's own ProtoCreateHelpers, then a table registered with
            // AddHelper or cached by an earlier CreateHelpers call, then a fresh reflection build,
            // which is also cached. A registered empty array is non-null and stops the fallback,
            // leaving every field uninterpreted.
            ProtoFieldInfo[] fieldInfos = proto?.ProtoCreateHelpers() ?? ProtoFactory.GetHelpers(type) ?? ProtoFactory.CreateHelpers(type);
            // Accessors for the runtime type. Append and AppendRepeated write through them, and
            // AppendMeta uses the same collection to find the meta properties by name.
            var propertyCollection = Helpers.FastProperty.PropertyAccessorCollection.Create(type);

            using (var reader = new ProtoReader(stream, true)) {
                var fields = reader.ReadAllMessages(fieldInfos);
                // Every number read is recorded once per field result, including numbers with no
                // table entry. An unpacked repeated field returned as three results adds its
                // number three times.
                var presentFieldList = new List<int>();
                var uninterpreted = new List<ProtoFieldResult>();

                foreach (ProtoFieldResult field in fields) {
                    presentFieldList.Add(field.number);
                    // Linear search by number: if the table holds duplicate numbers, the first
                    // entry wins. The search runs again for every field read, so its cost grows
                    // with table size.
                    ProtoFieldInfo fieldInfo = fieldInfos?.FirstOrDefault((ProtoFieldInfo k) => k.number == field.number);

                    // Unmatched fields are collected instead of applied. AppendMeta later hands
                    // them to the object, and the encoders write an object's uninterpreted fields
                    // back after its known fields.
                    if (fieldInfo == null) {
                        uninterpreted.Add(field);
                        continue;
                    }
                    // The accessor is found by the name carried in the field result rather than by
                    // fieldInfo.name.
                    var propertyAccessor = propertyCollection.GetProperty(field.name);

                    // Debug.Assert is compiled only into debug builds, so it does not change
                    // release behavior.
                    System.Diagnostics.Debug.Assert(propertyAccessor != null);
                    // The table's kind, not the property's shape, picks the path. AppendRepeated
                    // itself falls back to Append when the property is neither an array nor an
                    // IList.
                    if (fieldInfo.kind == LabelKinds.Repeated)
                        ProtoFactory.AppendRepeated<T>(source, field, fieldInfo, propertyAccessor);
                    else
                        ProtoFactory.Append<T>(source, field, fieldInfo, propertyAccessor);
                }

                // The meta lists are handed over once, after all fields, so the object receives
                // the complete sets in a single call.
                ProtoFactory.AppendMeta(source, proto, propertyCollection, presentFieldList, uninterpreted);
            }
        }

        /// <summary>
        /// Same matching loop as the stream overload, run over results that were already parsed.
        /// </summary>
        private static void CreateMessageCore<T>(T source, ProtoFieldResult[] fieldResults) {
            Type type = source?.GetType() is Type tmp ? tmp : throw new ArgumentNullException("source");

            IProtoSupportSerialization proto = source as IProtoSupportSerialization;
            ProtoFieldInfo[] fieldInfos = proto?.ProtoCreateHelpers() ?? ProtoFactory.GetHelpers(type) ?? ProtoFactory.CreateHelpers(type);
            var propertyCollection = Helpers.FastProperty.PropertyAccessorCollection.Create(type);

            var presentFieldList = new List<int>();
            var uninterpreted = new List<ProtoFieldResult>();

            foreach (ProtoFieldResult field in fieldResults) {
                presentFieldList.Add(field.number);
                ProtoFieldInfo fieldInfo = fieldInfos.FirstOrDefault((ProtoFieldInfo k) => k.number == field.number);

                if (fieldInfo == null) {
                    uninterpreted.Add(field);
                    continue;
                }

                var propertyAccessor = propertyCollection.GetProperty(field.name);
                System.Diagnostics.Debug.Assert(propertyAccessor != null);

                if (fieldInfo.kind == LabelKinds.Repeated)
                    ProtoFactory.AppendRepeated<T>(source, field, fieldInfo, propertyAccessor);
                else
                    ProtoFactory.Append<T>(source, field, fieldInfo, propertyAccessor);
            }
            ProtoFactory.AppendMeta(source, proto, propertyCollection, presentFieldList, uninterpreted);
        }

        /// <summary>
        /// Hands the recorded field numbers and unmatched fields to the object. An
        /// IProtoSupportSerialization with non-null lists gets them appended. Otherwise a property
        /// with the exact name is set to the new list if it has a setter, and the data is discarded
        /// when neither exists. Empty lists change nothing, so an object read from empty input
        /// keeps its previous lists.
        /// </summary>
        private static void AppendMeta<T>(
            T source,
            IProtoSupportSerialization proto,
            Helpers.FastProperty.PropertyAccessorCollection propertyCollection,
            List<int> presentFieldList,
            List<ProtoFieldResult> uninterpretedFields
            )
        {
            if (presentFieldList.Count > 0) {
                if (proto?.PresentFieldList != null) {
                    proto.PresentFieldList.AddRange(presentFieldList);
                }
                else {
                    // This fallback is also reached when an IProtoSupportSerialization's list is
                    // null. It replaces the property's value with the freshly built list rather
                    // than merging into it.
                    var p = propertyCollection.GetProperty("PresentFieldList");
                    if (p?.HasSetter == true) {
                        p.SetValue(source, presentFieldList);
                    }
                }
            }

            if (uninterpretedFields.Count > 0) {
                if (proto?.UninterpretedFields != null) {
                    proto.UninterpretedFields.AddRange(uninterpretedFields);
                }
                else {
                    var p = propertyCollection.GetProperty("UninterpretedFields");
                    if (p?.HasSetter == true) {
                        p.SetValue(source, uninterpretedFields);
                    }
                }
            }
        }

        /// <summary>
        /// Stores one non-repeated value. Nested messages arrive as byte arrays and are decoded
        /// recursively into the property's type. Enum properties get the raw number converted with
        /// Enum.ToObject, and everything else is set as read. Any failure is rethrown with a hint
        /// about the label kind, keeping the original exception as InnerException.
        /// </summary>
        private static void Append<T>(
            T source,
            ProtoFieldResult field,
            ProtoFieldInfo fieldInfo,
            Helpers.FastProperty.IPropertyAccessor propertyAccessor
            ) {
            try {
                var propertyType = propertyAccessor.PropertyInfo.PropertyType;
                if (fieldInfo.type == ValueTypes.Message) {
                    // Decoding a nested message requires a byte array and a property type that
                    // implements IProtoSupportSerialization, is a class, or is a non-primitive
                    // struct. It goes through the untyped byte-array CreateMessage, so the nested
                    // type needs a parameterless constructor.
                    if (field.value is byte[] && (typeof(IProtoSupportSerialization).IsAssignableFrom(propertyType) || propertyType.IsClass || (propertyType.IsValueType && !propertyType.IsPrimitive))) {
                        propertyAccessor.SetValue(source, ProtoFactory.CreateMessage(propertyType, field.value as byte[]));
                    }
                    else if (source is IProtoSupportSerialization srcProto) {
                        srcProto.UninterpretedFields.Add(field);
                    }
                    return;
                }
                // Example: an enum property backed by byte, read as a long, fails the
                // underlying-type match and becomes Enum.ToObject(type, value). Only a field
                // declared Enum whose runtime type already equals the enum's underlying type skips
                // the conversion and reaches the plain SetValue below.
                if (propertyType.IsEnum) {
                    if (fieldInfo.type != ValueTypes.Enum || field.value.GetType() != Enum.GetUnderlyingType(propertyType)) {
                        propertyAccessor?.SetValue(source, Enum.ToObject(propertyType, field.value));
                        return;
                    }
                }

                // No conversion happens here; the accessor receives the value exactly as the
                // reader produced it.
                propertyAccessor?.SetValue(source, field.value);
                return;
            }
            catch (Exception exp) {
                throw new Exception($"ProtoFactory failed to append message. Check the LabelKind.", exp);
            }
        }
        /// <summary>
        /// MethodInfo for ConvertToEnumArray, looked up by reflection on the first enum conversion
        /// in CreateOrResizeArray and reused afterwards. Only the generic instantiation is built on
        /// each call.
        /// </summary>
        static MethodInfo convertToEnumArrayMethod;
        /// <summary>
        /// Adds one field occurrence to a repeated property. Arrays are replaced by a grown copy on
        /// every occurrence. Lists are created on first use and then added to in place. A property
        /// that is neither goes through Append, so each occurrence overwrites the previous one.
        /// </summary>
        private static void AppendRepeated<T>(
            T source,
            ProtoFieldResult field,
            ProtoFieldInfo fieldInfo,
            Helpers.FastProperty.IPropertyAccessor propertyAccessor
            ) {
            try {
                var propertyType = propertyAccessor.PropertyInfo.PropertyType;
                if (!propertyType.IsArray && !typeof(IList).IsAssignableFrom(propertyType)) {
                    ProtoFactory.ShowNotAnArrayWarning(propertyAccessor.PropertyInfo.DeclaringType.FullName, propertyAccessor.PropertyInfo.Name);
                    ProtoFactory.Append<T>(source, field, fieldInfo, propertyAccessor);
                    return;
                }
                // The current value decides the strategy. A null property falls back to the
                // declared type, while a non-null value uses its runtime type, so an IList-typed
                // property holding an array is grown as an array.
                var value = propertyAccessor.GetValue(source) as IList;
                bool isArray = value == null ? propertyType.IsArray : value is Array;
                // Both the table's Message type and the element type must agree before a value is
                // treated as nested. IsMessage alone would also accept strings and enums.
                bool isMessage = fieldInfo?.type == ValueTypes.Message && ProtoFactory.IsMessage(propertyType);

                // Arrays are rebuilt on every occurrence, because CreateOrResizeArray already
                // writes the new item into the copy. A null list is replaced by an empty List<T>,
                // and the item is added below.
                if (value == null || isArray) {
                    value = CreateOrResizeArray(value, field, fieldInfo, propertyType, isArray, isMessage);
                    propertyAccessor.SetValue(source, value ?? throw new Exception("list is null"));
                }

                // Only lists reach this block; arrays were completed by CreateOrResizeArray above.
                if (!isArray) {
                    if (isMessage) {
                        // The element type is the first generic argument, which presumes a generic
                        // list such as List<T>.
                        value.Add(ProtoFactory.CreateMessage(propertyType.GetGenericArguments()[0], field.value as byte[]));
                    }
                    else {
                        // A packed value arrives as an array and is spread into the list element
                        // by element. For List<byte[]> a byte array is a single element and is
                        // added whole. Example: packed {5, 6} appended to a List<int> holding {1}
                        // gives {1, 5, 6}.
                        if (field.value is IList && propertyType.GetGenericArguments()[0] != typeof(byte[])) {
                            foreach (object child in field.value as Array) {
                                value.Add(child);
                            }
                        }
                        else {
                            value.Add(field.value);
                        }
                    }
                }
            }
            catch (Exception exp) {
                throw new Exception($"ProtoFactory failed to append messages. Check the LabelKind.", exp);
            }
        }

        private static void ShowNotAnArrayWarning(string typeName, string propertyName) {
        }
        /// <summary>
        /// Converts a packed array into an enum array of type T. When the source array's element
        /// type equals the enum's underlying type, each item is unboxed directly; otherwise each
        /// goes through Enum.ToObject. Example: int[] {1, 2} for an int-backed enum is unboxed,
        /// while long[] {1, 2} is converted item by item. Null or empty input gives an empty array.
        /// </summary>
        private static T[] ConvertToEnumArray<T>(IList values) {
            if (values != null && values.Count > 0) {
                Type propType = typeof(T);
                int i = 0;
                T[] return_value = new T[values.Count];
                // For a List source GetElementType returns null, so the comparison fails and the
                // Enum.ToObject path is taken.
                if (Enum.GetUnderlyingType(propType) == values.GetType().GetElementType()) {
                    foreach (object value in values) {
                        return_value[i++] = (T)value;
                    }
                }
                else {
                    foreach (object value in values) {
                        return_value[i++] = (T)Enum.ToObject(propType, value);
                    }
                }
                return return_value;
            }
            else {
                return new T[0];
            }
        }
        /// <summary>
        /// Returns new storage for a repeated property. For arrays it allocates a copy one slot
        /// longer, or longer by the packed count, keeps the old items at the front and writes the
        /// new data at offset. For lists it only creates an empty List of the first generic
        /// argument, leaving the add to the caller.
        /// </summary>
        private static IList CreateOrResizeArray(IList list, ProtoFieldResult field, ProtoFieldInfo fieldInfo, Type propertyType, bool isArray, bool isMessage) {
            if (isArray) {
                // offset is where the new data starts: the old length, or 0 when the property was
                // null.
                int offset = list == null ? 0 : list.Count;
                int length;
                // Messages and unpacked scalars add exactly one slot: 3 existing items give a
                // length of 4. Packed values, or a value that is a byte array, add one slot per
                // element: 3 existing items plus 4 packed values give a length of 7. What was read
                // decides, not the declared packing; a byte array is one element of byte[][].
                bool isPackedValue = field.value is IList && propertyType.GetElementType() != typeof(byte[]);
                if (isMessage || !isPackedValue) {
                    length = offset + 1;
                }
                else {
                    length = (field.value as IList).Count + offset;
                }

                // Array.CreateInstance uses the declared element type, not the value's type, so
                // everything copied in below must fit that type.
                var newArray = Array.CreateInstance(propertyType.GetElementType(), length);
                // Old items keep their positions. Example: old {a, b} with packed {c, d, e} gives
                // a 5-slot array with c at index 2.
                list?.CopyTo(newArray, 0);
                list = newArray;
                if (isMessage) {
                    // A nested message supplied as already parsed field results is rejected; only
                    // its raw byte array can be decoded here.
                    if (field.value is ProtoFieldResult[]) {
                        throw new NotSupportedException("");
                    }
                    list[offset] = ProtoFactory.CreateMessage(propertyType.GetElementType(), field.value as byte[]);
                }
                else if (isPackedValue) {
                    try {
                        var elementType = propertyType.GetElementType();
                        // Enum arrays whose element type differs from the read array's element
                        // type need a per-item conversion. ConvertToEnumArray is generic over the
                        // enum, so it is instantiated at runtime with MakeGenericMethod.
                        if (elementType.IsEnum && elementType != field.value.GetType().GetElementType()) {
                            if (ProtoFactory.convertToEnumArrayMethod == null) {
                                ProtoFactory.convertToEnumArrayMethod = typeof(ProtoFactory).GetMethod(nameof(ConvertToEnumArray), BindingFlags.Static | BindingFlags.NonPublic);
                            }
                            (ProtoFactory.convertToEnumArrayMethod.MakeGenericMethod(elementType).Invoke(null, new object[] { field.value }) as Array).CopyTo(newArray, offset);
                            // Early return; the result is the same array the fall-through would
                            // return.
                            return list;
                        }
                        else {
                            (field.value as IList).CopyTo(newArray, offset);
                        }
                    }
                    catch (Exception exp) {
                        // Any failure in the copy or the conversion, for example values that
                        // Array.CopyTo cannot store in the element type, is rethrown as
                        // InvalidCastException naming both types.
                        throw new InvalidCastException($"ProtoFactory cannot cast '{field.value.GetType()}' to '{propertyType}'.", exp);
                    }
                }
                else {
                    // An unpacked scalar fills the single new slot.
                    list[offset] = field.value;
                }

            }
            else {
                // Lists start empty; the caller's Add puts the first item in, so this branch only
                // handles the list's absence.
                list = Activator.CreateInstance(typeof(List<>).MakeGenericType(propertyType.GetGenericArguments()[0])) as IList;
            }
            return list;
        }
        /// <summary>
        /// Decides by element type: the array element type or the first generic argument. Types
        /// that are neither arrays nor generic are never treated as messages here.
        /// </summary>
        private static bool IsMessage(Type propertyType) {
            if (propertyType.IsArray) {
                return ProtoFactory.IsAssignableFromProtoOrIsUnattendedType(propertyType.GetElementType());
            }
            else if (propertyType.IsGenericType) {
                return ProtoFactory.IsAssignableFromProtoOrIsUnattendedType(propertyType.GetGenericArguments()[0]);
            }
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        private static bool IsAssignableFromProtoOrIsUnattendedType(Type elementType) {
            // True for IProtoSupportSerialization implementers, for every class including string,
            // and for non-primitive structs such as enums, decimal or DateTime. Callers pair it
            // with the declared Message type.
            return typeof(IProtoSupportSerialization).IsAssignableFrom(elementType) || elementType.IsClass || (elementType.IsValueType && !elementType.IsPrimitive);
        }
        /// <summary>
        /// Create Stream from message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="outStream"></param>
        public static void CreateStream(IProtoSupportSerialization message, Stream outStream) {
            // A null message writes nothing. This is also why a null nested message in the Message
            // cases below becomes an empty byte array.
            if (message == null) return;
            // Only the message's own table is used; registered or reflected tables are not
            // consulted, unlike during decoding.
            ProtoFieldInfo[] fieldInfos = message.ProtoCreateHelpers();
            var propertyCollection = Helpers.FastProperty.PropertyAccessorCollection.Create(message.GetType());
            using (ProtoWriter writer = new ProtoWriter(outStream, true)) {
                foreach (ProtoFieldInfo fieldInfo in fieldInfos)                {
                    var propertyAccessor = propertyCollection.GetProperty(fieldInfo.name);
                    // Every table entry needs a property of the same name. Its value is read once
                    // per field as an object, boxed for value types.
                    object value = propertyAccessor.GetValue(message);
                    object default_value;

                    // The collection path is taken for repeated or packed fields whose value is
                    // null or an IList. A packed field holding a scalar falls to the single-value
                    // path instead.
                    if ((fieldInfo.kind == LabelKinds.Repeated || fieldInfo.ispacked) && (value == null || value is IList)) {
                        // Null or empty collections in optional and repeated fields emit nothing,
                        // so a decoder sees the field as absent.
                        if ((fieldInfo.kind == LabelKinds.Optional || fieldInfo.kind == LabelKinds.Repeated) && (value == null || (value as IList).Count == 0)) {
                            continue;
                        }
                        // Each case takes the array directly, or copies a List<T> of the same
                        // element type into one, then writes all items under the field number with
                        // the table's packing.
                        switch (fieldInfo.type)
                        {
                            case ValueTypes.Double:
                                writer.WriteMessage(fieldInfo.number, (value as double[] ?? (value as List<double>).ToArray()), fieldInfo.ispacked);
                                break;
                            case ValueTypes.Float:
                                writer.WriteMessage(fieldInfo.number, (value as float[] ?? (value as List<float>).ToArray()), fieldInfo.ispacked);
                                break;
                            case ValueTypes.Int64:
                                // The fixedlength and zigzag flags pick the writer's encoding
                                // for each type. Int32, Int64 and Enum pass zigzag false, while
                                // SInt32 and SInt64 pass true.
                                writer.WriteMessage(fieldInfo.number, (value as long[] ?? (value as List<long>).ToArray()), fixedlength: false, zigzag: false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.UInt64:
                                writer.WriteMessage(fieldInfo.number, (value as ulong[] ?? (value as List<ulong>).ToArray()), fixedlength: false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.Int32:
                                writer.WriteMessage(fieldInfo.number, (value as int[] ?? (value as List<int>).ToArray()), fixedlength: false, zigzag: false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.Fixed64:
                                writer.WriteMessage(fieldInfo.number, (value as ulong[] ?? (value as List<ulong>).ToArray()), fixedlength: true, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.Fixed32:
                                writer.WriteMessage(fieldInfo.number, (value as uint[] ?? (value as List<uint>).ToArray()), fixedlength: true, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.Bool:
                                writer.WriteMessage(fieldInfo.number, (value as bool[] ?? (value as List<bool>).ToArray()), fieldInfo.ispacked);
                                break;
                            case ValueTypes.String:
                                // Strings, like bytes below, are passed without the ispacked flag.
                                writer.WriteMessage(fieldInfo.number, value as string[] ?? (value as List<string>).ToArray());
                                break;
                            case ValueTypes.Group: // deprecated
                                break;
                            case ValueTypes.Message:
                                // Each child is encoded into its own buffer and written as one
                                // byte-array occurrence, so a list of n children yields n
                                // occurrences of the field number.
                                foreach (object child in value as IList) {
                                    using (MemoryStream childStream = new MemoryStream()) {
                                        ProtoFactory.CreateStream(child as IProtoSupportSerialization, childStream);
                                        writer.WriteMessage(fieldInfo.number, childStream.ToArray());
                                    }
                                }
                                break;
                            case ValueTypes.Bytes:
                                writer.WriteMessage(fieldInfo.number, value as byte[][] ?? (value as List<byte[]>).ToArray());
                                break;
                            case ValueTypes.UInt32:
                                writer.WriteMessage(fieldInfo.number, value as uint[] ?? (value as List<uint>).ToArray(), false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.SFixed32:
                                writer.WriteMessage(fieldInfo.number, value as int[] ?? (value as List<int>).ToArray(), fixedlength: true, zigzag: false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.SFixed64:
                                writer.WriteMessage(fieldInfo.number, value as long[] ?? (value as List<long>).ToArray(), fixedlength: true, zigzag: false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.SInt32:
                                writer.WriteMessage(fieldInfo.number, value as int[] ?? (value as List<int>).ToArray(), fixedlength: false, zigzag: true, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.SInt64:
                                writer.WriteMessage(fieldInfo.number, value as long[] ?? (value as List<long>).ToArray(), fixedlength: false, zigzag: true, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.Enum:
                                writer.WriteMessage(fieldInfo.number, value as int[] ?? (value as List<int>).ToArray(), fixedlength: false, zigzag: false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.Unknown:
                            default:
                                // Unknown or unlisted types throw a bare Exception with no
                                // message.
                                throw new Exception();
                        }
                    }
                    else {
                        // Optional scalars equal to their default are omitted. The default is the
                        // table's default_value, else the zero value of a value-type property,
                        // else null. Example: an int property at 0 is skipped, while an int?
                        // property at 0 is written, because Activator returns null for
                        // Nullable<int>.
                        if (fieldInfo.kind == LabelKinds.Optional) {
                            if (fieldInfo.default_value != null) {
                                default_value = fieldInfo.default_value;
                            }
                            else if (fieldInfo.kind == LabelKinds.Optional &&
                                     propertyAccessor.PropertyInfo.PropertyType.IsValueType) {
                                default_value = Activator.CreateInstance(propertyAccessor.PropertyInfo.PropertyType);
                            }
                            else {
                                default_value = null;
                            }

                            // object.Equals compares the boxed type as well as the value. A
                            // default_value of long 5 therefore does not match an int property
                            // holding 5, and the field is written.
                            if (object.Equals(value, default_value)) {
                                continue;
                            }
                        }

                        // Null reaches the writer only for String, Bytes and Message. Any other
                        // null scalar, such as a null int?, writes nothing.
                        if (value != null || fieldInfo.type == ValueTypes.Bytes || fieldInfo.type == ValueTypes.Message || fieldInfo.type == ValueTypes.String) {
                            switch (fieldInfo.type)
                            {
                                case ValueTypes.Double:
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, (double)value); }
                                    break;
                                case ValueTypes.Float:
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, (float)value); }
                                    break;
                                case ValueTypes.Int64:
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, (long)value, fixedlength: false, zigzag: false); }
                                    break;
                                case ValueTypes.UInt64:
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, (ulong)value, fixedlength: false); }
                                    break;
                                case ValueTypes.Int32:
                                    // Non-int values, such as short or enum properties, go through
                                    // Convert.ToInt32, which throws OverflowException when the
                                    // value is out of range.
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, value is int ? (int)value : Convert.ToInt32(value), fixedlength: false, zigzag: false); }
                                    break;
                                case ValueTypes.Fixed64:
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, (ulong)value, fixedlength: true); }
                                    break;
                                case ValueTypes.Fixed32:
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, (uint)value, fixedlength: true); }
                                    break;
                                case ValueTypes.Bool:
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, (bool)value); }
                                    break;
                                case ValueTypes.String:
                                    writer.WriteMessage(fieldInfo.number, value as string);
                                    break;
                                case ValueTypes.Group: // deprecated
                                    break;
                                case ValueTypes.Message:
                                    // A null value, or one that does not implement
                                    // IProtoSupportSerialization, yields an empty child buffer, so
                                    // an empty nested message is written.
                                    using (MemoryStream childStream = new MemoryStream()) {
                                        ProtoFactory.CreateStream(value as IProtoSupportSerialization, childStream);
                                        writer.WriteMessage(fieldInfo.number, childStream.ToArray());
                                    }
                                    break;
                                case ValueTypes.Bytes:
                                    writer.WriteMessage(fieldInfo.number, (byte[])value);
                                    break;
                                case ValueTypes.UInt32:
                                    // An enum stored under UInt32 is converted with CastEnumValue;
                                    // a negative enum value makes Convert.ToUInt32 throw
                                    // OverflowException.
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, value is Enum ? ProtoFactory.CastEnumValue<uint>(value) : (uint)value, false); }
                                    break;
                                case ValueTypes.SFixed32:
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, (int)value, fixedlength: true, zigzag: false); }
                                    break;
                                case ValueTypes.SFixed64:
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, (long)value, fixedlength: true, zigzag: false); }
                                    break;
                                case ValueTypes.SInt32:
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, (int)value, fixedlength: false, zigzag: true); }
                                    break;
                                case ValueTypes.SInt64:
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, (long)value, fixedlength: false, zigzag: true); }
                                    break;
                                case ValueTypes.Enum:
                                    // Converted by value, so enums of any underlying type write.
                                    if (value != null) { writer.WriteMessage(fieldInfo.number, Convert.ToInt64(value), false, false); }
                                    break;
                                case ValueTypes.Unknown:
                                default:
                                    throw new Exception();
                            }
                        }
                    }
                }
                // Fields kept from decoding are written after all known fields, in the order they
                // were collected.
                if (message.UninterpretedFields != null) {
                    writer.WriteAllMessages(outStream, message.UninterpretedFields.ToArray());
                }
            }
        }

        /// <summary>
        /// Create Stream from message.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static Stream CreateStream(IProtoSupportSerialization message) {
            // This method does not reset Position, so a caller reading the returned stream starts
            // wherever the writer left it.
            MemoryStream outStream = new MemoryStream();
            ProtoFactory.CreateStream(message, outStream);
            return outStream;
        }

        /// <summary>
        /// This method is used to create a stream from unknown types of messages defined by ProtoMemberAttribute.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="outStream"></param>
        public static void CreateStreamFromUnknown(object message, Stream outStream) {
            // Dispatch order matters. An IProtoSupportSerialization object uses its own table, and
            // any other IEnumerable is treated as a sequence of messages. Only after both checks
            // is the object reflected as a single message.
            if (message is IProtoSupportSerialization protoSupportMessage) {
                ProtoFactory.CreateStream(protoSupportMessage, outStream);
                return;
            }
            // Each element is encoded back to back into the same stream, with nothing written
            // between them. A string is also IEnumerable and takes this path.
            if (message is IEnumerable protoRepeatedMessage) {
                ProtoFactory.CreateStreanFromUnknownArray(protoRepeatedMessage, outStream);
                return;
            }

            // Tables come from the shared cache first, so a table registered with AddHelper for
            // this type is used instead of reflection.
            var fieldInfos = ProtoFactory.CreateHelpers(message.GetType());
            var propertyCollection = Helpers.FastProperty.PropertyAccessorCollection.Create(message.GetType());
            
            using (ProtoWriter writer = new ProtoWriter(outStream, true)) {
                foreach (ProtoFieldInfo fieldInfo in fieldInfos) {
                    var propertyAccessor = propertyCollection.GetProperty(fieldInfo.name);
                    object value = propertyAccessor.GetValue(message);
                    object default_value;
                    // As in CreateStream, a null collection takes this branch and is skipped.
                    if ((fieldInfo.kind == LabelKinds.Repeated || fieldInfo.ispacked) && (value == null || value is IList)) {
                        if ((fieldInfo.kind == LabelKinds.Optional || fieldInfo.kind == LabelKinds.Repeated) && (value == null || (value as IList).Count == 0)) {
                            continue;
                        }
                        switch (fieldInfo.type)
                        {
                            case ValueTypes.Double:
                                writer.WriteMessage(fieldInfo.number, (value as double[] ?? (value as List<double>).ToArray()), fieldInfo.ispacked);
                                break;
                            case ValueTypes.Float:
                                writer.WriteMessage(fieldInfo.number, (value as float[] ?? (value as List<float>).ToArray()), fieldInfo.ispacked);
                                break;
                            case ValueTypes.Int64:
                                writer.WriteMessage(fieldInfo.number, (value as long[] ?? (value as List<long>).ToArray()), fixedlength: false, zigzag: false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.UInt64:
                                writer.WriteMessage(fieldInfo.number, (value as ulong[] ?? (value as List<ulong>).ToArray()), fixedlength: false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.Int32:
                                writer.WriteMessage(fieldInfo.number, (value as int[] ?? (value as List<int>).ToArray()), fixedlength: false, zigzag: false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.Fixed64:
                                writer.WriteMessage(fieldInfo.number, (value as ulong[] ?? (value as List<ulong>).ToArray()), fixedlength: true, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.Fixed32:
                                writer.WriteMessage(fieldInfo.number, (value as uint[] ?? (value as List<uint>).ToArray()), fixedlength: true, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.Bool:
                                writer.WriteMessage(fieldInfo.number, (value as bool[] ?? (value as List<bool>).ToArray()), fieldInfo.ispacked);
                                break;
                            case ValueTypes.String:
                                writer.WriteMessage(fieldInfo.number, value as string[] ?? (value as List<string>).ToArray());
                                break;
                            case ValueTypes.Group: // deprecated
                                break;
                            case ValueTypes.Message:
                                foreach (object child in value as IList) {
                                    using (MemoryStream childStream = new MemoryStream()) {
                                        // Children recurse through this method, so nested types
                                        // need not implement IProtoSupportSerialization.
                                        ProtoFactory.CreateStreamFromUnknown(child, childStream);
                                        writer.WriteMessage(fieldInfo.number, childStream.ToArray());
                                    }
                                }
                                break;
                            case ValueTypes.Bytes:
                                writer.WriteMessage(fieldInfo.number, value as byte[][] ?? (value as List<byte[]>).ToArray());
                                break;
                            case ValueTypes.UInt32:
                                writer.WriteMessage(fieldInfo.number, value as uint[] ?? (value as List<uint>).ToArray(), false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.SFixed32:
                                writer.WriteMessage(fieldInfo.number, value as int[] ?? (value as List<int>).ToArray(), fixedlength: true, zigzag: false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.SFixed64:
                                writer.WriteMessage(fieldInfo.number, value as long[] ?? (value as List<long>).ToArray(), fixedlength: true, zigzag: false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.SInt32:
                                writer.WriteMessage(fieldInfo.number, value as int[] ?? (value as List<int>).ToArray(), fixedlength: false, zigzag: true, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.SInt64:
                                writer.WriteMessage(fieldInfo.number, value as long[] ?? (value as List<long>).ToArray(), fixedlength: false, zigzag: true, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.Enum:
                                writer.WriteMessage(fieldInfo.number, value as int[] ?? (value as List<int>).ToArray(), fixedlength: false, zigzag: false, ispacked: fieldInfo.ispacked);
                                break;
                            case ValueTypes.Unknown:
                            default:
                                throw new Exception();
                        }
                    }
                    else {
                        if (fieldInfo.kind == LabelKinds.Optional) {
                            if (fieldInfo.default_value != null) {
                                default_value = fieldInfo.default_value;
                            }
                            else if (fieldInfo.kind == LabelKinds.Optional &&
                                     propertyAccessor.PropertyInfo.PropertyType.IsValueType) {
                                default_value = Activator.CreateInstance(propertyAccessor.PropertyInfo.PropertyType);
                            }
                            else {
                                default_value = null;
                            }

                            if (object.Equals(value, default_value)) {
                                continue;
                            }
                        }
                        // These cases have no per-case null checks. For optional fields, a null
                        // reference-type or nullable value equals the null default and was already
                        // skipped above.
                        switch (fieldInfo.type)
                        {
                            case ValueTypes.Double:
                                writer.WriteMessage(fieldInfo.number, (double)value);
                                break;
                            case ValueTypes.Float:
                                writer.WriteMessage(fieldInfo.number, (float)value);
                                break;
                            case ValueTypes.Int64:
                                writer.WriteMessage(fieldInfo.number, (long)value, fixedlength: false, zigzag: false);
                                break;
                            case ValueTypes.UInt64:
                                writer.WriteMessage(fieldInfo.number, (ulong)value, fixedlength: false);
                                break;
                            case ValueTypes.Int32:
                                writer.WriteMessage(fieldInfo.number, value is int ? (int)value : Convert.ToInt32(value), fixedlength: false, zigzag: false);
                                break;
                            case ValueTypes.Fixed64:
                                writer.WriteMessage(fieldInfo.number, (ulong)value, fixedlength: true);
                                break;
                            case ValueTypes.Fixed32:
                                writer.WriteMessage(fieldInfo.number, (uint)value, fixedlength: true);
                                break;
                            case ValueTypes.Bool:
                                writer.WriteMessage(fieldInfo.number, (bool)value);
                                break;
                            case ValueTypes.String:
                                writer.WriteMessage(fieldInfo.number, (string)value);
                                break;
                            case ValueTypes.Group: // deprecated
                                break;
                            case ValueTypes.Message:
                                // A null nested message writes nothing here, whereas a null passed
                                // to CreateStream produces an empty buffer.
                                if (value != null) {
                                    using (MemoryStream childStream = new MemoryStream()) {
                                        ProtoFactory.CreateStreamFromUnknown(value, childStream);
                                        writer.WriteMessage(fieldInfo.number, childStream.ToArray());
                                    }
                                }
                                break;
                            case ValueTypes.Bytes:
                                writer.WriteMessage(fieldInfo.number, (byte[])value);
                                break;
                            case ValueTypes.UInt32:
                                writer.WriteMessage(fieldInfo.number, (uint)value, false);
                                break;
                            case ValueTypes.SFixed32:
                                writer.WriteMessage(fieldInfo.number, (int)value, fixedlength: true, zigzag: false);
                                break;
                            case ValueTypes.SFixed64:
                                writer.WriteMessage(fieldInfo.number, (long)value, fixedlength: true, zigzag: false);
                                break;
                            case ValueTypes.SInt32:
                                writer.WriteMessage(fieldInfo.number, (int)value, fixedlength: false, zigzag: true);
                                break;
                            case ValueTypes.SInt64:
                                writer.WriteMessage(fieldInfo.number, (long)value, fixedlength: false, zigzag: true);
                                break;
                            case ValueTypes.Enum:
                                // Enums of any underlying type are widened to long before writing.
                                writer.WriteMessage(fieldInfo.number, Convert.ToInt64(value), false, false);
                                break;
                            case ValueTypes.Unknown:
                            default:
                                throw new Exception();
                        }
                    }
                }
                // Without the interface, uninterpreted fields are found by property name. They are
                // written only when TryGetPropertyValue finds the property and its value is
                // non-null.
                if (propertyCollection.TryGetPropertyValue("UninterpretedFields", message, out List<ProtoFieldResult> uninterpretedFields) && uninterpretedFields != null) {
                    writer.WriteAllMessages(outStream, uninterpretedFields.ToArray());
                }
            }
        }

        /// <summary>
        /// This method is used to create a stream from unknown types of messages defined by ProtoMemberAttribute.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static Stream CreateStreamFromUnknown(object message) {
            // Returned without resetting Position, as with CreateStream.
            MemoryStream outStream = new MemoryStream();
            CreateStreamFromUnknown(message, outStream);
            return outStream;
        }

        /// <summary>
        /// Writes each element with CreateStreamFromUnknown into one stream, in enumeration order.
        /// Elements that are themselves sequences are flattened the same way.
        /// </summary>
        private static void CreateStreanFromUnknownArray(IEnumerable messages, Stream outStream) {
            foreach (object message in messages) {
                ProtoFactory.CreateStreamFromUnknown(message, outStream);
            }
        }
        /// <summary>
        /// Register global property helpers.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="fieldInfos"></param>
        public static void AddHelper(Type type, params ProtoFieldInfo[] fieldInfos) {
            (_GlobalHelpers ?? (_GlobalHelpers = new Hashtable()))[type] = fieldInfos;
        }
        /// <summary>
        /// Unregister global property helpers.
        /// </summary>
        /// <param name="type"></param>
        public static void RemoveHelper(Type type) => _GlobalHelpers?.Remove(type);
        /// <summary>
        /// Get global property helpers.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ProtoFieldInfo[] GetHelpers(Type type) => _GlobalHelpers?[type] as ProtoFieldInfo[];

        /// <summary>
        /// One table per type, shared by AddHelper, GetHelpers and both CreateHelpers variants, and
        /// created lazily on first write. Reflected tables are stored here too, so GetHelpers
        /// returns them after the first build, and RemoveHelper forces a rebuild on the next
        /// CreateHelpers call.
        /// </summary>
        private static Hashtable _GlobalHelpers;
        /// <summary>
        /// Two-level cache, outer keyed by type and inner by property, filled only through
        /// GetAttribute.
        /// </summary>
        private static ConcurrentDictionary<Type, ConcurrentDictionary<PropertyInfo, ProtoMemberAttribute>> _cachedAttribs = new ConcurrentDictionary<Type, ConcurrentDictionary<PropertyInfo, ProtoMemberAttribute>>();
        /// <summary>
        /// Names of the properties AppendMeta fills with field numbers and unmatched fields.
        /// CreateHelpers checks these names when deciding which properties become fields.
        /// </summary>
        private static List<string> excludeMembers = new List<string> {
            "PresentFieldList",
            "UninterpretedFields"
        };

        /// <summary>
        /// Returns the first ProtoMemberAttribute on the property, inherited ones included, or
        /// null. A null result is cached too, so the reflection lookup runs once per property.
        /// </summary>
        private static ProtoMemberAttribute GetAttribute(Type type, PropertyInfo prop) {
            ConcurrentDictionary<PropertyInfo, ProtoMemberAttribute> value;
            if (!_cachedAttribs.TryGetValue(type, out value)) {
                _cachedAttribs[type] = value = new ConcurrentDictionary<PropertyInfo, ProtoMemberAttribute>();
            }
            ProtoMemberAttribute attribute;
            if (!value.TryGetValue(prop, out attribute)) {
                value[prop] = attribute = prop.GetCustomAttributes(typeof(ProtoMemberAttribute), true).FirstOrDefault() as ProtoMemberAttribute;
            }
            return attribute;
        }

        /// <summary>
        /// Builds and caches the field table for a type from its writable properties. A table
        /// already cached for the type is returned as is, ignoring numberMap and properties, so the
        /// first call for a type fixes its table. properties is passed to the accessor collection,
        /// and numberMap supplies numbers for properties that have none of their own.
        /// </summary>
        public static ProtoFieldInfo[] CreateHelpers(Type type, Dictionary<int, int> numberMap = null, params string[] properties) {
            ProtoFieldInfo[] fieldInfos = _GlobalHelpers?[type] as ProtoFieldInfo[];
            if (fieldInfos != null) {
                return fieldInfos;
            }

            var collections = Helpers.FastProperty.PropertyAccessorCollection.Create(type, properties);
            List<ProtoFieldInfo> infos = new List<ProtoFieldInfo>(collections.Count);
            // info_index counts only included properties, so numberMap keys follow that order
            // rather than the class's full property list.
            int info_index = 0;
            // Collects every explicit or mapped number, so automatic numbering can step around
            // them.
            List<int> field_numbers = new List<int>();
            foreach (var acessor in collections.EnumeratePropertiesOrdered()) {
                // Read-only properties never become fields.
                if (acessor.PropertyInfo.CanWrite && acessor.HasSetter) {
                    ProtoMemberAttribute attribute = ProtoFactory.GetAttribute(type, acessor.PropertyInfo);
                    // A property is skipped only when its attribute has a Number below 1 and its
                    // name is in excludeMembers. Properties without the attribute are always
                    // included, the meta properties among them.
                    if (!(attribute?.Number < 1) || ProtoFactory.excludeMembers.IndexOf(acessor.PropertyInfo.Name) == -1) {
                        ProtoFieldInfo info = new ProtoFieldInfo() {
                            name = acessor.PropertyInfo.Name
                        };
                        // A number of -1, or no attribute, means "assign automatically". numberMap can supply one,
                        // keyed by the property's position among the included properties, starting
                        // at 0.
                        if ((attribute?.Number ?? -1) == -1) {
                            if (numberMap != null && numberMap.TryGetValue(info_index, out var number)) {
                                field_numbers.Add(info.number = number);
                            }
                            else {
                                info.number = -1;
                            }
                        }
                        else {
                            // Any other attribute number, including 0 or negatives other than -1,
                            // is used exactly as given.
                            field_numbers.Add(info.number = attribute.Number);
                        }
                        var propertyType = acessor.PropertyInfo.PropertyType;
                        // byte[] is a scalar Bytes field. Every other array or IList becomes
                        // Repeated, with its element type taken from the array or the first
                        // generic argument. Example: List<int> gives Repeated Int32 with ispacked
                        // true, and List<byte[]> gives Repeated Bytes without setting ispacked.
                        if (propertyType != typeof(byte[]) && (propertyType.IsArray || typeof(IList).IsAssignableFrom(propertyType))) {
                            var valueType = propertyType.IsArray ? propertyType.GetElementType() : propertyType.GetGenericArguments()[0];
                            info.kind = LabelKinds.Repeated;
                            if (valueType != typeof(byte[]) && (valueType.IsArray || typeof(IList).IsAssignableFrom(valueType))) {
                                info.ispacked = (propertyType.IsArray ? propertyType.GetElementType() : propertyType.GetGenericArguments()[0]).IsValueType;
                            }
                            else if (valueType.IsValueType) {
                                info.ispacked = true;
                            }
                            info.type = ProtoFactory.GetValueType(valueType);
                        }
                        else if (propertyType.IsValueType) {
                            // Scalars, whether value or reference types, start as Optional, with
                            // the type chosen by GetValueType.
                            info.kind = LabelKinds.Optional;
                            info.type = ProtoFactory.GetValueType(propertyType);
                        }
                        else {
                            info.kind = LabelKinds.Optional;
                            info.type = ProtoFactory.GetValueType(propertyType);
                        }
                        // Explicit attribute settings win over the inferred ones; a setting of
                        // Unknown leaves the inferred value in place.
                        if (attribute != null) {
                            if (attribute.DataType != ValueTypes.Unknown) {
                                info.type = attribute.DataType;
                            }    
                            if (attribute.Kind != LabelKinds.Unknown) {
                                info.kind = attribute.Kind;
                            }
                            if (attribute.PackMode != ProtoPackMode.Unknown) {
                                info.ispacked = attribute.PackMode == ProtoPackMode.Packed;
                            }
                        }
                        infos.Add(info);
                        info_index++;
                    }
                }
            }

            // Automatic numbers fill the gaps. Starting at 1, each unnumbered entry takes the next
            // number not in field_numbers. Example: explicit numbers 1 and 3 with two unnumbered
            // entries assign 2, then 4.
            if (field_numbers.Count < infos.Count) {
                int baseNumber = 1;
                foreach (ProtoFieldInfo info in infos) {
                    if (info.number == -1) {
                        while (field_numbers.IndexOf(baseNumber) != -1) { baseNumber++; }
                        info.number = baseNumber++;
                    }
                }
            }
            
            if (_GlobalHelpers == null) {
                _GlobalHelpers = new Hashtable();
            }
            // Storing the table lets GetHelpers and later decoding reuse it without reflection.
            _GlobalHelpers[type] = fieldInfos = infos.ToArray();
            return fieldInfos;
        }
        //Compatible OLD Method
        public static ProtoFieldInfo[] CreateHelpersOLD(Type type, Dictionary<int, int> numberMap = null) {
            // Builds the same table as CreateHelpers, always over all properties, and reads and
            // writes the same cache. Whichever of the two runs first for a type decides what both
            // return afterwards.
            ProtoFieldInfo[] fieldInfos = _GlobalHelpers?[type] as ProtoFieldInfo[];
            if (fieldInfos != null) {
                return fieldInfos;
            }

            var collections = Helpers.FastProperty.PropertyAccessorCollection.Create(type);
            List<ProtoFieldInfo> infos = new List<ProtoFieldInfo>(collections.Count);
            int info_index = 0;
            List<int> field_numbers = new List<int>();
            foreach (var acessor in collections.EnumeratePropertiesOrdered()) {
                if (acessor.PropertyInfo.CanWrite && acessor.HasSetter) {
                    ProtoMemberAttribute attribute = ProtoFactory.GetAttribute(type, acessor.PropertyInfo);
                    if (!(attribute?.Number < 1) || ProtoFactory.excludeMembers.IndexOf(acessor.PropertyInfo.Name) == -1) {
                        ProtoFieldInfo info = new ProtoFieldInfo() {
                            name = acessor.PropertyInfo.Name
                        };
                        if ((attribute?.Number ?? -1) == -1) {
                            if (numberMap != null && numberMap.TryGetValue(info_index, out var number)) {
                                field_numbers.Add(info.number = number);
                            }
                            else {
                                info.number = -1;
                            }
                        }
                        else {
                            field_numbers.Add(info.number = attribute.Number);
                        }
                        var propertyType = acessor.PropertyInfo.PropertyType;
                        if (propertyType != typeof(byte[]) && (propertyType.IsArray || typeof(IList).IsAssignableFrom(propertyType))) {
                            var valueType = propertyType.IsArray ? propertyType.GetElementType() : propertyType.GetGenericArguments()[0];
                            info.kind = LabelKinds.Repeated;
                            if (valueType != typeof(byte[]) && (valueType.IsArray || typeof(IList).IsAssignableFrom(valueType))) {
                                var childType = propertyType.IsArray ? propertyType.GetElementType() : propertyType.GetGenericArguments()[0];
                                info.ispacked = childType.IsValueType;
                            }
                            else if (valueType.IsValueType) {
                                info.ispacked = true;
                            }
                            info.type = ProtoFactory.GetValueType(valueType);
                        }
                        else if (propertyType.IsValueType) {
                            info.kind = LabelKinds.Optional;
                            info.type = ProtoFactory.GetValueType(propertyType);
                        }
                        else {
                            info.kind = LabelKinds.Optional;
                            info.type = ProtoFactory.GetValueType(propertyType);
                        }
                        if (attribute != null) {
                            if (attribute.DataType != ValueTypes.Unknown) {
                                info.type = attribute.DataType;
                            }    
                            if (attribute.Kind != LabelKinds.Unknown) {
                                info.kind = attribute.Kind;
                            }
                            if (attribute.PackMode != ProtoPackMode.Unknown) {
                                info.ispacked = attribute.PackMode == ProtoPackMode.Packed;
                            }
                        }
                        infos.Add(info);
                        info_index++;
                    }
                }
            }

            if (field_numbers.Count < infos.Count) {
                int baseNumber = 1;
                foreach (ProtoFieldInfo info in infos) {
                    if (info.number == -1) {
                        while (field_numbers.IndexOf(baseNumber) != -1) { baseNumber++; }
                        info.number = baseNumber++;
                    }
                }
            }
            
            if (_GlobalHelpers == null) {
                _GlobalHelpers = new Hashtable();
            }
            _GlobalHelpers[type] = fieldInfos = infos.ToArray();
            return fieldInfos;
        }

        /// <summary>
        /// Maps a CLR type to a wire type. int, long, uint, ulong, float, double, bool and enums
        /// map directly, while other primitives such as short, byte or char throw
        /// NotSupportedException. string is String and byte[] is Bytes. Every other type, including
        /// non-primitive structs like decimal and other arrays or lists, is treated as a nested
        /// Message.
        /// </summary>
        private static ValueTypes GetValueType(Type valueType) {
            if (valueType.IsValueType) {
                if (valueType == typeof(int)) { return ValueTypes.Int32; }
                else if (valueType == typeof(long)) { return ValueTypes.Int64; }
                else if (valueType == typeof(uint)) { return ValueTypes.UInt32; }
                else if (valueType == typeof(ulong)) { return ValueTypes.UInt64; }
                else if (valueType == typeof(float)) { return ValueTypes.Float; }
                else if (valueType == typeof(double)) { return ValueTypes.Double; }
                else if (valueType == typeof(bool)) { return ValueTypes.Bool; }
                else if (valueType.IsEnum) { return ValueTypes.Enum; }
                else if (valueType.IsPrimitive) { throw new NotSupportedException(); }
            }
            else {
                if (valueType == typeof(string)) { return ValueTypes.String; }
                else if (valueType.IsArray || typeof(IList).IsAssignableFrom(valueType)) {
                    if (valueType == typeof(byte[])) { return ValueTypes.Bytes; }
                }
            }
            return ValueTypes.Message;
        }
#pragma warning disable CS0693
        /// <summary>
        /// Converts a boxed enum to the requested integral type with Convert, which throws
        /// OverflowException when the value does not fit, for example an enum value of -1 to uint.
        /// A requested type outside the listed ones, or a non-enum value, falls through to a plain
        /// (TOut) cast, so a non-enum value must already be a TOut.
        /// </summary>
        private static TOut CastEnumValue<TOut>(object value) {
            if (value is Enum) {
                Type outEnumBaseType = typeof(TOut);
                if (outEnumBaseType == typeof(int)) { return (TOut)(object)Convert.ToInt32(value); }
                else if (outEnumBaseType == typeof(uint)) { return (TOut)(object)Convert.ToUInt32(value); }
                else if (outEnumBaseType == typeof(short)) { return (TOut)(object)Convert.ToInt16(value); }
                else if (outEnumBaseType == typeof(ushort)) { return (TOut)(object)Convert.ToUInt16(value); }
                else if (outEnumBaseType == typeof(long)) { return (TOut)(object)Convert.ToInt64(value); }
                else if (outEnumBaseType == typeof(ulong)) { return (TOut)(object)Convert.ToUInt64(value); }
                else if (outEnumBaseType == typeof(byte)) { return (TOut)(object)Convert.ToByte(value); }
            }
            return (TOut)value;
        }
#pragma warning restore CS0693
    }
}
