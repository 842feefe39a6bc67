/*
 * Describes an icon as a protobuf message: a required resource key for the image, plus optional
 * localized name, description and tooltip, object references, 64-bit ids and a control id.
 * IconInfo passes itself as the type argument to its generic message base. Other messages in this
 * namespace nest it, including inventory item data, collectible updates and lot display info.
 */
using System;
using System.ComponentModel;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI
{
    public class IconInfo : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Network.UI.IconInfo>
    {
        [ProtoMember(1, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Name { get; set; }
        /// <summary>
        /// Icon is the only field marked Required; under proto2 rules a message without field 2 is
        /// not well-formed, so every IconInfo that is sent needs it set.
        /// </summary>
        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Required)]
        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey Icon { get; set; }
        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Desc { get; set; }
        [ProtoMember(4, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.Consts.ManagerObjectId IconObject { get; set; }
        [ProtoMember(5, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.Consts.DefinitionGeoPair IconObjectDef { get; set; }
        /// <summary>
        /// Fields 6 to 8 use Fixed64, so each value always takes eight bytes on the wire instead of
        /// a variable-length varint.
        /// </summary>
        [ProtoMember(6, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong TextureId { get; set; }
        [ProtoMember(7, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong ObjectInstanceId { get; set; }
        [ProtoMember(8, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong TextureEffect { get; set; }
        [ProtoMember(9, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint ControlId { get; set; }
        [ProtoMember(10, ValueTypes.Message)]
        [DefaultValue(null)]
        public DRASANEX.Sims4.Network.Localization.LocalizedString Tooltip { get; set; }
    }
}
