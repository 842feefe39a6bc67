/*
 * Protocol Buffers message holding a list of 64-bit ids, written as fixed 64-bit values and
 * expandable in property grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sims4.UserData.S4Common
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ProtoBuf.ProtoContract]
    public class IdList
    {
        [ProtoBuf.ProtoMember(1, DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public List<UInt64> Ids { get; set; }
    }
}
