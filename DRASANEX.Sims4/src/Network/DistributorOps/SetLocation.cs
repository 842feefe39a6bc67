/*
 * Message that places an object. Every field is optional: a transform, a level, a parent id with
 * joint and slot hashes, and a surface given both as a message and as an object id.
 */
using System.ComponentModel;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network.Math;
using DRASANEX.Sims4.Network.Routing;

namespace DRASANEX.Sims4.Network.DistributorOps
{
  public class SetLocation : ProtoMessageBase<SetLocation>
  {
    [DefaultValue(null)]
    [ProtoMember(1, ValueTypes.Message)]
    public Transform Transform { get; set; }

    /// <summary>
    /// Signed, unlike the other integer fields here, so negative levels can be sent.
    /// </summary>
    [DefaultValue(0)]
    [ProtoMember(2, ValueTypes.Int32)]
    public int Level { get; set; }

    [DefaultValue(0)]
    [ProtoMember(3, ValueTypes.UnsignedInt64)]
    public ulong ParentId { get; set; }

    [DefaultValue(0)]
    [ProtoMember(4, ValueTypes.UnsignedInt32)]
    public uint JointNameHash { get; set; }

    [DefaultValue(0)]
    [ProtoMember(5, ValueTypes.UnsignedInt32)]
    public uint SlotHash { get; set; }

    /// <summary>
    /// Independent of SurfaceObjectId (field 7), so either one or both may be sent.
    /// </summary>
    [DefaultValue(null)]
    [ProtoMember(6, ValueTypes.Message)]
    public SurfaceId SurfaceId { get; set; }

    [DefaultValue(0L)]
    [ProtoMember(7, ValueTypes.UnsignedInt64)]
    public ulong SurfaceObjectId { get; set; }
  }
}
