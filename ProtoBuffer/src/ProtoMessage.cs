/*
 * Abstract base for messages whose field layout comes from the CreateHelpers descriptors.
 * LoadFromStream builds a fresh instance, reads every field with ProtoReader, records each field's
 * number and result, and copies values into public properties whose names match descriptor names.
 * Fields that match no property are kept as uninterpreted fields. Serialize walks the recorded
 * field results, reads the matching property's current value and writes it with ProtoWriter, then
 * appends the uninterpreted fields. The fields written are therefore the fields that were loaded,
 * carrying the property values as they are now.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ProtoBuffer.Serialization
{
    public abstract partial class ProtoMessage : IProtoSerializable, IProtoSupportSerialization, IProtoDeserializable
    {
        #region Fields

        /// <summary>
        /// Numbers of the fields read by LoadFromStream, in read order; a number read several times
        /// appears several times.
        /// </summary>
        private List<int> m_PresentFieldList;
        /// <summary>
        /// Every field result read by LoadFromStream; Serialize writes property values only for
        /// field numbers found here.
        /// </summary>
        private List<ProtoFieldResult> m_ProtoFields;
        private List<ProtoFieldResult> m_UninterpretedFields;
        /// <summary>
        /// Unlike the other lists this has no lazy getter, so it stays null until a load reads at
        /// least one field.
        /// </summary>
        private List<int> m_OriginalFieldOrder;

        #endregion

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<int> PresentFieldList
        {
            get { return m_PresentFieldList ?? (m_PresentFieldList = new List<int>()); }
        }

        private List<ProtoFieldResult> ProtoFields =>
            m_ProtoFields ?? (m_ProtoFields = new List<ProtoFieldResult>());

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<ProtoFieldResult> UninterpretedFields => m_UninterpretedFields ??
                                                             (m_UninterpretedFields =
                                                                 new List<ProtoFieldResult>());

        /// <summary>
        /// Null on an instance that was never loaded or whose stream held no fields.
        /// </summary>
        public IReadOnlyList<int> OriginalFieldOrder => m_OriginalFieldOrder;

        #endregion


        #region Helper Methods

        /// <summary>
        /// A single table in this non-generic class, shared by all derived types and keyed by each
        /// instance's runtime type.
        /// </summary>
        private static Hashtable s_ProtoHelpers;

        protected abstract ProtoFieldInfo[] CreateHelpers();

        /// <summary>
        /// Callers that reach descriptors through IProtoSupportSerialization get the cached array
        /// rather than a fresh one.
        /// </summary>
        ProtoFieldInfo[] IProtoSupportSerialization.ProtoCreateHelpers()
        {
            return GetProtoHelpers();
        }

        /// <summary>
        /// The first call creates the table holding only this type; later calls look the type up
        /// and call CreateHelpers only for a type not yet stored. Because Contains is checked, a
        /// type stored with a null array keeps returning null.
        /// </summary>
        private ProtoFieldInfo[] GetProtoHelpers()
        {
            var messageType = GetType();

            if (s_ProtoHelpers == null)
            {
                var value = CreateHelpers();
                s_ProtoHelpers = new Hashtable {{messageType, value}};
                return value;
            }
            var found = s_ProtoHelpers[messageType] as ProtoFieldInfo[];
            if (found == null && !s_ProtoHelpers.Contains(messageType))
            {
                s_ProtoHelpers[messageType] = found = CreateHelpers();
            }

            return found;
        }
        #endregion

        #region Constructors and load from stream

        /// <summary>
        /// Does not use the cached descriptors; it calls CreateHelpers on the new instance, and
        /// ToDictionary throws ArgumentException if two descriptors share a number.
        /// </summary>
        public static T LoadFromStream<T>(Stream stream) where T : ProtoMessage
        {
            // Needs a public parameterless constructor on T, or Activator throws
            // MissingMethodException.
            var messageObj = Activator.CreateInstance<T>();
            var helpers = messageObj.CreateHelpers();
            var dict = helpers.ToDictionary(k => k.number, v => v);

            using (var reader = new ProtoReader(stream))
            {
                // Reads the whole stream, guided by the descriptors, into a sequence of field
                // results.
                var fields = reader.ReadAllMessages(helpers);
                var dictPropInfo = messageObj.GetType().GetProperties()
                    .ToDictionary(k => k.Name, p => p);
                foreach (var field in fields)
                {
                    messageObj.ProtoFields.Add(field);
                    // The lists are created only when the first field arrives, so an empty stream
                    // leaves the backing fields null.
                    if (messageObj.m_PresentFieldList == null)
                    {
                        messageObj.m_PresentFieldList = new List<int>();
                    }
                    messageObj.m_PresentFieldList.Add(field.number);
                    if (messageObj.m_OriginalFieldOrder == null)
                    {
                        messageObj.m_OriginalFieldOrder = new List<int>();
                    }
                    messageObj.m_OriginalFieldOrder.Add(field.number);
                    ProtoFieldInfo helper;
                    PropertyInfo propInfo;
                    // A field is applied only when its number has a descriptor, that descriptor
                    // has a name, and a public property of exactly that name exists; SetValue
                    // throws if the value does not fit the property type. If one number is read
                    // more than once, each SetValue replaces the previous value.
                    if (
                        dict.TryGetValue(field.number, out helper)
                        && !string.IsNullOrEmpty(helper.name)
                        && dictPropInfo.TryGetValue(helper.name, out propInfo)
                        )
                    {
                        propInfo.SetValue(messageObj, field.value);
                        continue;
                    }
                    // Fields that fail any of the three checks are kept here as read, so Serialize
                    // can write them back.
                    if (messageObj.m_UninterpretedFields == null)
                    {
                        messageObj.m_UninterpretedFields = new List<ProtoFieldResult>();
                    }
                    messageObj.m_UninterpretedFields.Add(field);
                }
            }
            return messageObj;
        }

        /// <summary>
        /// Returns a new message of this instance's own type loaded from the data.
        /// </summary>
        public object Deserialize(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                return Deserialize(stream);
            }
        }

        /// <summary>
        /// Calls LoadFromStream&lt;T&gt; through reflection with this instance's runtime type, so
        /// the result is a new object and this instance is left unchanged; an exception thrown by
        /// the load reaches the caller wrapped in TargetInvocationException.
        /// </summary>
        public object Deserialize(Stream stream)
        {
            return typeof(ProtoMessage).GetMethod(nameof(LoadFromStream))
                .MakeGenericMethod(GetType()).Invoke(null, new object[] { stream });
        }

        #endregion

        #region Save and cast to byte array
        /// <summary>
        /// Same as Serialize; both Save overloads only forward.
        /// </summary>
        public byte[] Save()
        {
            return Serialize();
        }

        public void Save(Stream stream)
        {
            Serialize(stream);
        }
        #endregion

        #region Serialize

        public byte[] Serialize()
        {
            using (var memory = new MemoryStream())
            {
                Serialize(memory);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// Descriptors and the property table are rebuilt on every call rather than taken from
        /// s_ProtoHelpers.
        /// </summary>
        public void Serialize(Stream stream)
        {
            var dict = CreateHelpers().ToDictionary(k => k.number, v => v);

            var writer = new ProtoWriter(stream);


            var dictPropInfo = GetType().GetProperties().ToDictionary(k => k.Name, p => p);

            // Filled at most once per call, the first time a non-required field whose property has
            // no stored default is reached.
            IEnumerable<MethodInfo> bajs = null;

            foreach (var field in ProtoFields)
            {
                ProtoFieldInfo helper;
                PropertyInfo propInfo;
                if (
                    dict.TryGetValue(field.number, out helper)
                    && !string.IsNullOrEmpty(helper.name)
                    && dictPropInfo.TryGetValue(helper.name, out propInfo)
                    )
                {
                    // The value comes from the property now, not from the field result read
                    // earlier, so edits made to properties after loading are what get written.
                    var val = propInfo.GetValue(this);

                    if (helper.kind != LabelKinds.Required)
                    {
                        if ((propInfo.Attributes & PropertyAttributes.HasDefault) == PropertyAttributes.HasDefault)
                        {
                            GetDefaultValue(field.name);
                        }
                        else
                        {
                            if (bajs == null)
                                bajs =
                                    GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                                        .Where(k => k.Name.StartsWith("ShouldSerialize"));
                            var method =  bajs?.FirstOrDefault(k => k.Name.EndsWith(helper.name));
                            if (method != null)
                            {
                                var shouldSerializeThis = (bool) method.Invoke(this, null);
                            }
                        }
                    }

                    // Repeated or packed fields go through the array writer, which expects an
                    // array of the matching element type, e.g. int[] for Int32, Enum, SFixed32 and
                    // SInt32.
                    if (helper.kind == LabelKinds.Repeated || helper.ispacked)
                    {
                        WriteArrayValue(writer, field, helper, val);
                    }
                    else
                    {
                        // Single values are unboxed with an exact cast, so a long property behind
                        // an Int32 descriptor throws InvalidCastException.
                        WriteValue(writer, field, helper, val);
                    }

                }
            }


            // Each uninterpreted field is written back with the wire type it was read with.
            writer.WriteAllMessages(stream, UninterpretedFields.ToArray());
        }

        #endregion

        #region WriteValue
        /// <summary>
        /// Only numeric and Bool arrays pass the packed flag; Bytes and String arrays are written
        /// without it. A type with no case here, such as Message, writes nothing.
        /// </summary>
        private void WriteArrayValue(ProtoWriter writer, ProtoFieldResult field, ProtoFieldInfo helper, object value)
        {
            switch (helper.type)
            {
                case ValueTypes.Bool:
                    {
                        writer.WriteMessage(field.number, (bool[])value, helper.ispacked);
                        break;
                    }
                case ValueTypes.Bytes:
                    {
                        writer.WriteMessage(field.number, (byte[][])value);
                        break;
                    }
                case ValueTypes.Double:
                    {
                        writer.WriteMessage(field.number, (double[])value, helper.ispacked);
                        break;
                    }
                case ValueTypes.Int32:
                case ValueTypes.Enum:
                case ValueTypes.SFixed32:
                case ValueTypes.SInt32:
                    {
                        writer.WriteMessage(field.number, (int[])value, helper.ispacked);
                        break;
                    }
                case ValueTypes.Fixed32:
                case ValueTypes.UInt32:
                    {
                        writer.WriteMessage(field.number, (uint[])value, helper.ispacked);
                        break;
                    }
                case ValueTypes.Int64:
                case ValueTypes.SFixed64:
                case ValueTypes.SInt64:
                    {
                        writer.WriteMessage(field.number, (long[])value, helper.ispacked);
                        break;
                    }
                case ValueTypes.UInt64:
                case ValueTypes.Fixed64:
                    {
                        writer.WriteMessage(field.number, (ulong[])value, helper.ispacked);
                        break;
                    }
                case ValueTypes.Float:
                    {
                        writer.WriteMessage(field.number, (float[])value, helper.ispacked);
                        break;
                    }
                case ValueTypes.String:
                    {
                        writer.WriteMessage(field.number, (string[])value);
                        break;
                    }
            }
        }

        /// <summary>
        /// Same type grouping as WriteArrayValue; a type with no case writes nothing for the field.
        /// </summary>
        private void WriteValue(ProtoWriter writer, ProtoFieldResult field, ProtoFieldInfo helper, object value)
        {
            switch (helper.type)
            {
                case ValueTypes.Bool:
                    {
                        writer.WriteMessage(field.number, (bool)value);
                        break;
                    }
                case ValueTypes.Bytes:
                    {
                        writer.WriteMessage(field.number, (byte[])value);
                        break;
                    }
                case ValueTypes.Double:
                    {
                        writer.WriteMessage(field.number, (double)value);
                        break;
                    }
                case ValueTypes.Int32:
                case ValueTypes.Enum:
                case ValueTypes.SFixed32:
                case ValueTypes.SInt32:
                    {
                        writer.WriteMessage(field.number, (int)value);
                        break;
                    }
                case ValueTypes.Fixed32:
                case ValueTypes.UInt32:
                    {
                        writer.WriteMessage(field.number, (uint)value);
                        break;
                    }
                case ValueTypes.Int64:
                case ValueTypes.SFixed64:
                case ValueTypes.SInt64:
                    {
                        writer.WriteMessage(field.number, (long)value);
                        break;
                    }
                case ValueTypes.UInt64:
                case ValueTypes.Fixed64:
                    {
                        writer.WriteMessage(field.number, (ulong)value);
                        break;
                    }
                case ValueTypes.Float:
                    {
                        writer.WriteMessage(field.number, (float)value);
                        break;
                    }
                case ValueTypes.String:
                    {
                        writer.WriteMessage(field.number, (string)value);
                        break;
                    }
            }
        }

        #endregion

        #region Default Value Attribute
        /// <summary>
        /// Returns the property's DefaultValueAttribute value cast to T, or default(T) when the
        /// attribute is absent. GetProperty returns null for a name that is not a public property,
        /// and the next call then throws NullReferenceException.
        /// </summary>
        private T GetDefaultValue<T>(string propertyName)
        {
            var dv = GetType().GetProperty(propertyName).GetCustomAttributes(typeof (DefaultValueAttribute), false)
                .FirstOrDefault() as DefaultValueAttribute;

            if (dv != null)
            {
                return (T) dv.Value;
            }
            return default(T);
        }

        /// <summary>
        /// Like the generic overload, but with no attribute it falls back to a new instance of a
        /// value type, e.g. 0 for int, or to null for a reference type.
        /// </summary>
        private object GetDefaultValue(string propertyName)
        {
            var prop = GetType().GetProperty(propertyName);
            var dv =
                prop.GetCustomAttributes(typeof (DefaultValueAttribute), false)
                    .FirstOrDefault() as DefaultValueAttribute;

            if (dv != null)
            {
                return dv.Value;
            }

            return prop.PropertyType.IsValueType ? Activator.CreateInstance(prop.PropertyType) : null;
        }

        #endregion
    }
}
