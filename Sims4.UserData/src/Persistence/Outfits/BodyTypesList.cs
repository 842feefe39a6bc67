/*
 * Holds a list of uint body types in protobuf packed form, one length-delimited field for the
 * whole list; for values 1, 2, 3 the bytes are 0A 03 01 02 03.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sims4.UserData.Persistence.Outfits
{
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BodyTypesList
    {
        [ProtoMember(1, IsPacked = true)]
        public List<uint> BodyTypes { get; set; }
    }
}
