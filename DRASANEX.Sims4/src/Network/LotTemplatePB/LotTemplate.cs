/*
 * Describes a lot template as protobuf-style messages. LotTemplate holds one LotObjectList plus an
 * Architecture byte array, and LotObjectList holds a lot id and a repeated array of LotObject
 * entries. Each LotObject records one placed object: its transform, definition ids, parent and
 * slot data, lighting, scale, material and texture values, and a nested persistence message.
 * Objects refer to other things only through numeric ids such as ParentId, and nothing here
 * resolves those links.
 */
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.LotTemplatePB
{
    #region Messages

    #region LotObject
    public class LotObject : ProtoMessageBase<LotObject>
    {
        [ProtoMember(1, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong Id { get; set; }

        /// <summary>
        /// Field number 2 is not assigned in LotObject. Numbers identify fields on the wire, so a
        /// new property must not reuse one already taken.
        /// </summary>
        [ProtoMember(3, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public Network.Math.Transform QuatPos { get; set; }

        [ProtoMember(4, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint ObjectDefGuid { get; set; }

        [ProtoMember(5, ValueTypes.INT32)]
        [DefaultValue(0)]
        public int Level { get; set; }

        /// <summary>
        /// Parent reference held as a raw 64-bit id; when read back, its default of 0 cannot be
        /// told apart from an explicit 0.
        /// </summary>
        [ProtoMember(6, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong ParentId { get; set; }

        [ProtoMember(7, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint SlotHash { get; set; }

        [ProtoMember(8, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint SlotIndex { get; set; }

        [ProtoMember(9, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint ObjectStateIdx { get; set; }

        [ProtoMember(10, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint ParentType { get; set; }

        [ProtoMember(11, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong ParentLocation { get; set; }

        [ProtoMember(12, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public Network.Math.Vector3 LightColor { get; set; }

        [ProtoMember(13, ValueTypes.FLOAT)]
        [DefaultValue(0f)]
        public Single Scale { get; set; }

        [ProtoMember(14, ValueTypes.FLOAT)]
        [DefaultValue(0f)]
        public Single LightDimmerValue { get; set; }

        /// <summary>
        /// 64-bit definition id carried under its own field number alongside the 32-bit
        /// ObjectDefGuid (field 4). The class keeps the two independent, so setting one leaves the
        /// other at 0.
        /// </summary>
        [ProtoMember(15, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong ObjectDefGuid64 { get; set; }

        [ProtoMember(16, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint GeoStateId { get; set; }

        [ProtoMember(17, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public Network.ResourceKeys.ResourceKey ModelOverrideKey { get; set; }

        [ProtoMember(18, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint MaterialStateId { get; set; }

        [ProtoMember(19, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint BuildBuyUseFlags { get; set; }

        /// <summary>
        /// FIXED64, so it always takes eight bytes on the wire, unlike the varint-encoded UINT64
        /// ids above.
        /// </summary>
        [ProtoMember(20, ValueTypes.FIXED64)]
        [DefaultValue(0)]
        public ulong TextureId { get; set; }

        /// <summary>
        /// Nested persistence message from another namespace; null when absent.
        /// </summary>
        [ProtoMember(21, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistenceMaster Attributes { get; set; }

        [ProtoMember(22, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint MaterialVariant { get; set; }

        [ProtoMember(23, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint TextureEffect { get; set; }

        /// <summary>
        /// Repeated Vector3 messages with no default, so the array stays null until assigned.
        /// Message elements are written as one field entry each and are never packed.
        /// </summary>
        [ProtoMember(24, ValueTypes.MESSAGE, Kind = LabelKinds.Repeated)]
        public Network.Math.Vector3[] Multicolor { get; set; }
    }
    #endregion LotObject

    #region LotObjectList
    /// <summary>
    /// LotId is 32-bit while object ids are 64-bit, and the LotObjects array is null until
    /// assigned.
    /// </summary>
    public class LotObjectList : ProtoMessageBase<LotObjectList>
    {
        [ProtoMember(1, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint LotId { get; set; }

        [ProtoMember(2, ValueTypes.MESSAGE, Kind = LabelKinds.Repeated)]
        public LotObject[] LotObjects { get; set; }
    }
    #endregion LotObjectList

    #region LotTemplate
    public class LotTemplate : ProtoMessageBase<LotTemplate>
    {
        [ProtoMember(1, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public LotObjectList LotObjectList { get; set; }

        /// <summary>
        /// Raw bytes kept as they are; this class does not parse them, and null means the field is
        /// absent.
        /// </summary>
        [ProtoMember(2, ValueTypes.BYTES)]
        [DefaultValue(null)]
        public byte[] Architecture { get; set; }
    }
    #endregion LotTemplate

    #endregion Messages
}
