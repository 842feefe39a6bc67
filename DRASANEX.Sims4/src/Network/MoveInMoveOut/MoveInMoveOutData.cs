/*
 * Message describing a move between two zones. It holds source and destination zone ids, one
 * MoveInData, separate MoveOutData for each zone, three packed arrays of ids to update, and a
 * NotifyGameplay flag. Each nested message defaults to null and each array stays null until
 * assigned, so readers must handle absent parts.
 */
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.MoveInMoveOut
{
    #region Messages
    
    #region MoveInMoveOutData
    public class MoveInMoveOutData : ProtoMessageBase<MoveInMoveOutData>
    {
        [ProtoMember(1, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong ZoneSrc { get; set; }

        [ProtoMember(2, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong ZoneDst { get; set; }

        [ProtoMember(3, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public MoveInData MoveInData { get; set; }

        /// <summary>
        /// Both move-out properties use the same MoveOutData type under different field numbers: 4
        /// for the source zone and 5 for the destination.
        /// </summary>
        [ProtoMember(4, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public MoveOutData MoveOutDataSrc { get; set; }

        [ProtoMember(5, ValueTypes.MESSAGE)]
        [DefaultValue(null)]
        public MoveOutData MoveOutDataDst { get; set; }

        [ProtoMember(6, ValueTypes.UINT64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] HouseholdsToUpdate { get; set; }

        [ProtoMember(7, ValueTypes.UINT64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] TravelGroupsToUpdate { get; set; }

        [ProtoMember(8, ValueTypes.UINT64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] RetailLotsToUpdate { get; set; }

        [ProtoMember(9, ValueTypes.BOOL)]
        [DefaultValue(false)]
        public bool NotifyGameplay { get; set; }
    }
    #endregion MoveInMoveOutData

    #endregion Messages
}
