/*
 * Describes a lot template as protobuf data: a LotObjectList holding a lot id and its LotObject
 * entries, plus the lot's architecture as an unparsed byte array.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace Sims4.UserData.Network.LotTemplatePB
{
    [ProtoContract]
    public class LotTemplate
    {
        [ProtoMember(1)]
        public LotObjectList LotObjectList { get; set; }

        [ProtoMember(2)]
        public byte[] Architecture { get; set; }
    }

    /// <summary>
    /// Container for a list of lot objects
    /// </summary>
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [System.Diagnostics.DebuggerDisplay("Count = {lot_objects.Count}")]
    public class LotObjectList
    {
        [ProtoMember(1)]
        public uint LotId { get; set; }

        [ProtoMember(2)]
        public List<LotObject> LotObjects { get; set; }
    }
}
