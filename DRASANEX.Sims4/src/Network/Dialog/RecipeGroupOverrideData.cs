/*
 * Protobuf message with an optional skill level, name and tooltip, embedded in RecipePickerRowData
 * as GroupOverride under field 17.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4.Network;
using System.ComponentModel;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.UI;
using System;

namespace DRASANEX.Sims4.Network.Dialog {
    public class RecipeGroupOverrideData : ProtoMessageBase<RecipeGroupOverrideData> {

        /// <summary>
        /// No field here is Required, so an empty message is well-formed and takes the declared
        /// defaults: level 0 and null texts.
        /// </summary>
        [ProtoMember (1, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint SkillLevel { get; set; }

        [ProtoMember (2, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString Name { get; set; }

        [ProtoMember(3, ValueTypes.Message)]
        [DefaultValue((string)null)]
        public LocalizedString Tooltip { get; set; }
    }
}
