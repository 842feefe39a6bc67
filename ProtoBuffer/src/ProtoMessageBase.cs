/*
 * Generic message base that hands reading, writing and descriptor creation to ProtoFactory, using
 * T as the type that describes the fields. It holds only two lazily created lists, the present
 * field numbers and the uninterpreted fields, for the factory to fill and use. Deserialize fills
 * this instance in place rather than returning a new one.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace ProtoBuffer.Serialization
{

    public class ProtoMessageBase<T> : IProtoSerializable, IProtoSupportSerialization, IProtoDeserializableNEW
    {

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [ProtoMember(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<int> PresentFieldList
        {
            get { return presentFieldList ?? (presentFieldList = new List<int>()); }
        }

        private List<int> presentFieldList;

        #region Helper Methods

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public ProtoFieldInfo[] ProtoCreateHelpers()
        {
            // Descriptors come from T, not from the runtime type, so a class deriving from
            // ProtoMessageBase<X> that is not X itself gets X's descriptors.
            return ProtoFactory.CreateHelpers(typeof(T));
        }
        #endregion

        #region Fields

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [ProtoMember(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<ProtoFieldResult> UninterpretedFields
        {
            get { return uninterpretedFields ?? (uninterpretedFields = new List<ProtoFieldResult>()); }
        }

        private List<ProtoFieldResult> uninterpretedFields;

        #endregion

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Deserialize(Stream stream)
        {
            // The closed base type, not T, is the type argument passed to ReadMessage.
            ProtoFactory.ReadMessage<ProtoMessageBase<T>>(this, stream);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Deserialize(byte[] data)
        {
            ProtoFactory.ReadMessage<ProtoMessageBase<T>>(this, data);
        }


        public byte[] Serialize()
        {
            // Requires CreateStream to return a MemoryStream; for any other stream the as cast
            // yields null and ToArray throws NullReferenceException.
            using (var memory = ProtoFactory.CreateStream(this) as MemoryStream)
            {
                return memory.ToArray();
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Serialize(Stream stream)
        {
            ProtoFactory.CreateStream(this, stream);
        }
    }
}
