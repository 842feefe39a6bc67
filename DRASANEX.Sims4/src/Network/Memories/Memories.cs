/*
 * Messages for memory collections. A MemoriesList ties a sim id and a household id to an
 * IsFavorites flag and a packed array of 64-bit memory ids, and a MemoriesFilterFile wraps a
 * repeated array of such lists.
 */
using ProtoBuffer.Serialization;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Memories
{
    #region Messages

    #region MemoriesList
    public class MemoriesList : ProtoMessageBase<MemoriesList>
    {
        [ProtoMember(1, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong SimId { get; set; }

        [ProtoMember(2, ValueTypes.UINT64)]
        [DefaultValue(0)]
        public ulong HouseholdId { get; set; }

        [ProtoMember(3, ValueTypes.BOOL)]
        [DefaultValue(false)]
        public bool IsFavorites { get; set; }

        /// <summary>
        /// Packed, so all ids go into one length-delimited entry on the wire; the array is null
        /// until assigned.
        /// </summary>
        [ProtoMember(4, ValueTypes.UINT64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] MemoryIds { get; set; }
    }
    #endregion MemoriesList

    #region MemoriesFilterFile
    public class MemoriesFilterFile : ProtoMessageBase<MemoriesFilterFile>
    {
        [ProtoMember(1, ValueTypes.MESSAGE, Kind = LabelKinds.Repeated)]
        public MemoriesList[] Lists { get; set; }
    }
    #endregion MemoriesFilterFile

    #endregion Messages
}
