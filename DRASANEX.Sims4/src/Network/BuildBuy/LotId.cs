/*
 * Defines the wire-format message classes for lots and build-mode operations: a lot reference, an
 * account's owned-lot list, a full lot description, a failed-operation report and an undo/redo
 * availability flag pair. Each class derives from ProtoMessageBase of itself, and each property's
 * attribute fixes its field number, wire value type and label, so the numbers, not the declaration
 * order, define the encoded layout. Properties marked Required must be present for a message to be
 * complete. Optional scalars declare a default through DefaultValueAttribute, which is what a
 * reader sees when the field is absent.
 */
namespace DRASANEX.Sims4.Network.BuildBuy
{
  using ProtoBuffer;
  using System.ComponentModel;

    /// <summary>
    /// Only Id is required; Household is optional and reads back as 0 when it was not sent.
    /// </summary>
    public class LotId : global::ProtoBuffer.Serialization.ProtoMessageBase<LotId>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.UInt32, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public uint Id { get; set; }
        /// <summary>
        /// UInt64 is varint-encoded, so small household numbers take few bytes. With a declared
        /// default of 0, a reader cannot tell a zero household from one that was never set.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong Household { get; set; }
        
    }
    
}
namespace DRASANEX.Sims4.Network.BuildBuy
{
  using ProtoBuffer;
  using System.ComponentModel;

    /// <summary>
    /// Pairs one required account number with the lots tied to it. The LotId property here is a
    /// plain uint array, not the LotId message above, so it carries no household values.
    /// </summary>
    public class LotOwnershipList : global::ProtoBuffer.Serialization.ProtoMessageBase<LotOwnershipList>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public ulong AccountId { get; set; }
        /// <summary>
        /// Packed means every value shares one field key and one length prefix. For example, [1,
        /// 300] encodes as key 0x12, length 3, then 0x01 and 0xAC 0x02. An empty array adds no
        /// bytes.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.UInt32, Kind=global::ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode=global::ProtoBuffer.Serialization.ProtoPackMode.Packed)]
        public uint[] LotId { get; set; }
    }
    
}
namespace DRASANEX.Sims4.Network.BuildBuy
{
  using ProtoBuffer;
  using System.ComponentModel;
  using DRASANEX.Sims4.Network.Math;

    /// <summary>
    /// Nine of the thirteen fields (1 through 9) are Required, so a sender must fill all of them,
    /// including zero or false values. Fields 10 through 13 are optional with a default of 0.
    /// </summary>
    public class LotDescription : global::ProtoBuffer.Serialization.ProtoMessageBase<LotDescription>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.UInt32, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public uint Id { get; set; }
        /// <summary>
        /// Required message field, so a LotDescription without a Position is incomplete even if
        /// every scalar is set.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.Message, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public DRASANEX.Sims4.Network.Math.Vector3 Position { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(3, global::ProtoBuffer.Serialization.ValueTypes.Float, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public float Rotation { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(4, global::ProtoBuffer.Serialization.ValueTypes.Int32, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public int TilesizeX { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(5, global::ProtoBuffer.Serialization.ValueTypes.Int32, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public int TilesizeZ { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(6, global::ProtoBuffer.Serialization.ValueTypes.UInt64, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public ulong OwnerFamilyId { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(7, global::ProtoBuffer.Serialization.ValueTypes.Int32, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public int MinLevel { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(8, global::ProtoBuffer.Serialization.ValueTypes.Int32, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public int MaxLevel { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(9, global::ProtoBuffer.Serialization.ValueTypes.Bool, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public bool PlayableLot { get; set; }
        /// <summary>
        /// LotPrice is a signed Int32 varint. A negative price is sign-extended and always takes
        /// ten bytes on the wire, while small positive prices take one or two.
        /// </summary>
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(10, global::ProtoBuffer.Serialization.ValueTypes.Int32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int LotPrice { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(11, global::ProtoBuffer.Serialization.ValueTypes.UInt64)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong BlueprintId { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(12, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint ActivePlex { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(13, global::ProtoBuffer.Serialization.ValueTypes.UInt32)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint BuildingType { get; set; }
    }
    
}
namespace DRASANEX.Sims4.Network.BuildBuy
{
  using ProtoBuffer;
  using System.ComponentModel;

    /// <summary>
    /// Both ErrorCode and OpId are required, so a failure report always names the operation number
    /// it refers to.
    /// </summary>
    public class BBOpFailed : global::ProtoBuffer.Serialization.ProtoMessageBase<BBOpFailed>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.UInt32, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public uint ErrorCode { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.UInt32, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public uint OpId { get; set; }
    }
    
}
namespace DRASANEX.Sims4.Network.BuildBuy
{
  using ProtoBuffer;



    /// <summary>
    /// Both flags are Required, so false must still be written explicitly rather than left out.
    /// </summary>
    public class BBUndoRedoState : global::ProtoBuffer.Serialization.ProtoMessageBase<BBUndoRedoState>
    {
        
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(1, global::ProtoBuffer.Serialization.ValueTypes.Bool, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public bool CanUndo { get; set; }
        [global::ProtoBuffer.Serialization.ProtoMemberAttribute(2, global::ProtoBuffer.Serialization.ValueTypes.Bool, Kind=global::ProtoBuffer.Serialization.LabelKinds.Required)]
        public bool CanRedo { get; set; }
    }
    
}
