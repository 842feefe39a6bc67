/*
 * Describes purchase picker state as nested serializable messages.
 * PersistablePurchasePickerService holds a repeated array of groups; each group holds a timestamp,
 * a picker group number and a repeated array of items, and each item pairs a quantity with an
 * object definition id. All three classes use auto-properties, so numbers start at 0 and both
 * arrays start null.
 */
#pragma warning disable CS1591

using scg = global::System.Collections.Generic;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData {
    
    
    /// <summary>
    /// The class is spelled PresistablePurchasePickerGroupItem, and
    /// PersistablePurchasePickerGroupData refers to it by that spelling, so renaming it also means
    /// updating the type of Items.
    /// </summary>
    public class PresistablePurchasePickerGroupItem : ProtoBuffer.Serialization.ProtoMessageBase<PresistablePurchasePickerGroupItem> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)13)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint Quantity {
            get; set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)4)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong ObjectDefinition {
            get; set;
        }
    }
    
    public class PersistablePurchasePickerGroupData : ProtoBuffer.Serialization.ProtoMessageBase<PersistablePurchasePickerGroupData> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)4)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public ulong Timestamp {
            get; set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(2, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public PresistablePurchasePickerGroupItem[]  Items {
            get; set;
        }
        [ProtoBuffer.Serialization.ProtoMemberAttribute(3, (ProtoBuffer.Serialization.ValueTypes)13)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public uint PickerGroup {
            get; set;
        }
    }
    
    public class PersistablePurchasePickerService : ProtoBuffer.Serialization.ProtoMessageBase<PersistablePurchasePickerService> {
        [ProtoBuffer.Serialization.ProtoMemberAttribute(1, (ProtoBuffer.Serialization.ValueTypes)11, Kind = (ProtoBuffer.Serialization.LabelKinds)3)]
        public PersistablePurchasePickerGroupData[]  PickerGroupData {
            get; set;
        }
    }
    
}

#pragma warning restore CS1591
