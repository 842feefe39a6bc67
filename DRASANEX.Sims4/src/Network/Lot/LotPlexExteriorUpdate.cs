/*
 * Message pairing a zone id with a plex exterior house description id; ZoneId is FIXED64, so it
 * always takes eight bytes on the wire instead of a variable-length varint.
 */
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Lot
{
    #region Messages

    #region LotPlexExteriorUpdate
    public class LotPlexExteriorUpdate : ProtoMessageBase<LotPlexExteriorUpdate>
    {
        [ProtoMember(1, ValueTypes.FIXED64)]
        [DefaultValue(0)]
        public ulong ZoneId { get; set; }

        [ProtoMember(2, ValueTypes.UINT32)]
        [DefaultValue(0)]
        public uint PlexExteriorHouseDescId { get; set; }
    }
    #endregion LotPlexExteriorUpdate

    #endregion Messages
}
