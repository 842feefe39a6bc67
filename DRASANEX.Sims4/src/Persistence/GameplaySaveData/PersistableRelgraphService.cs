/*
 * Wraps one byte array in a serializable message. This class does not interpret the bytes, and the
 * array is null until assigned.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    public class PersistableRelgraphService : ProtoBuffer.Serialization.ProtoMessageBase<PersistableRelgraphService> {
        private byte[] relgraphData;
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)12)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public byte[]  RelgraphData {
            get { return relgraphData; }
            set { relgraphData = value; }
        }
    }
}

#pragma warning restore CS1591
