/*
 * Obsolete abstract base in which each subclass supplies its descriptors, Serialize(Stream) and
 * Deserialize(Stream). The byte array overloads wrap data in a MemoryStream and forward to those.
 * Descriptors asked for through IProtoSupportSerialization are cached per runtime type in one
 * static table. Constructors taking data or a stream deserialize at once, before the subclass
 * constructor body runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace ProtoBuffer.Serialization
{
    [Obsolete("Use ProtoMessageBase<> which was previously named ProtoMessageBaseReduce")]
    public abstract class ProtoMessageBaseLegacy : IProtoSerializable, IProtoSupportSerialization, IProtoDeserializableNEW
    {
        private List<int> m_PresentFieldList;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<int> PresentFieldList
        {
            get { return m_PresentFieldList ?? (m_PresentFieldList = new List<int>()); }
        }

        #region Fields

        private List<ProtoFieldResult> m_ProtoFields;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ProtoFieldResult> ProtoFields
        {
            get { return m_ProtoFields ?? (m_ProtoFields = new List<ProtoFieldResult>()); }
        }

        private List<ProtoFieldResult> m_UninterpretedFields;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<ProtoFieldResult> UninterpretedFields
        {
            get { return m_UninterpretedFields ?? (m_UninterpretedFields = new List<ProtoFieldResult>()); }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// One table for this whole non-generic class, shared by every derived type and keyed by
        /// runtime type.
        /// </summary>
        private static Hashtable s_ProtoHelpers;

        protected abstract ProtoFieldInfo[] CreateHelpers();

        ProtoFieldInfo[] IProtoSupportSerialization.ProtoCreateHelpers()
        {
            return GetProtoHelpers();
        }

        /// <summary>
        /// The first call creates the table holding only this type; later calls run CreateHelpers
        /// just for types not yet stored, and a type stored with null keeps returning null.
        /// </summary>
        private ProtoFieldInfo[] GetProtoHelpers()
        {
            var messageType = GetType();

            if (s_ProtoHelpers == null)
            {
                var value = CreateHelpers();
                s_ProtoHelpers = new Hashtable { { messageType, value } };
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

        public ProtoMessageBaseLegacy() { }

        /// <summary>
        /// The call dispatches to the subclass override before the subclass constructor body runs,
        /// so that override must not rely on state the body sets; subclass field initializers have
        /// already run.
        /// </summary>
        protected ProtoMessageBaseLegacy(byte[] data)
        {
            Deserialize(data);
        }

        protected ProtoMessageBaseLegacy(Stream stream)
        {
            Deserialize(stream);
        }

        public static ProtoMessageBaseLegacy Load(byte[] data)
        {

            return null;
        }

        public static ProtoMessageBaseLegacy Load(Stream stream)
        {
            return null;
        }

        public abstract void Serialize(Stream stream);

        /// <summary>
        /// Serializes into a fresh MemoryStream through the abstract overload and returns its
        /// contents.
        /// </summary>
        public byte[] Serialize()
        {
            using (var memory = new MemoryStream())
            {
                Serialize(memory);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// The MemoryStream is disposed as soon as the override returns, so the override must not
        /// use it afterward.
        /// </summary>
        public void Deserialize(byte[] data)
        {
            using (var memory = new MemoryStream(data))
            {
                Deserialize(memory);
            }
        }

        public abstract void Deserialize(Stream stream);

    }
}
