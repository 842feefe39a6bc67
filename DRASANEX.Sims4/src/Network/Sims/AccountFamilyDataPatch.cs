/*
 * Carries a household ID change as a message: the required FamilyId and OldFamilyId pair a new ID
 * with the one it replaces, and IsPremade is an optional flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuffer;
using ProtoBuffer.Serialization;

#pragma warning disable 0169, 0414, 0108, 1591

namespace DRASANEX.Sims4.Network.Sims {
    public class AccountFamilyDataPatch : ProtoMessageBase<AccountFamilyDataPatch> {
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong FamilyId { get; set; }
        /// <summary>
        /// System.UInt64 is the same type as ulong.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public System.UInt64 OldFamilyId { get; set; }
        [DefaultValue(false)]
        [ProtoMember(3, ValueTypes.Bool)]
        public bool IsPremade { get; set; }
    }
}
