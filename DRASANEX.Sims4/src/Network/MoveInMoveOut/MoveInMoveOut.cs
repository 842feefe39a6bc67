/*
 * Defines protocol-buffer payloads for moving in and moving out. MoveInData carries the household
 * id, lot flags, a funds change, a zone name and a venue type, and MoveOutData carries a
 * furniture-sale flag and a funds change. Every field is optional with a declared default, so an
 * empty message means false, zero or null throughout.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;


#pragma warning disable 108, 1591

namespace DRASANEX.Sims4.Network.MoveInMoveOut
{
	public class MoveInData : ProtoMessageBase<MoveInData>
	{
        [ProtoMember(1, ValueTypes.Bool)]        
        [DefaultValue(false)]
        public bool Furnished { get; set; }

        [ProtoMember(2, ValueTypes.Bool)]        
        [DefaultValue(false)]
        public bool EmptyLot { get; set; }
        
        [ProtoMember(3, ValueTypes.UInt64)]        
        [DefaultValue(0)]
        public ulong HouseholdId { get; set; }

        /// <summary>
        /// Tags 4 and 5 are still declared, though marked obsolete, which keeps those numbers
        /// occupied.
        /// </summary>
        [System.Obsolete("Removed 2020-08-03")]
        [ProtoMember(4, ValueTypes.UInt64)]        
        [DefaultValue(0)]
        public ulong LotDescriptionId { get; set; }

        [System.Obsolete("Removed 2020-08-03")]
        [ProtoMember(5, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint LotTemplateId { get; set; }
        
        /// <summary>
        /// Signed Int64, so the funds change can be negative as well as positive; MoveOutData uses
        /// the same type.
        /// </summary>
        [ProtoMember(6, ValueTypes.Int64)]
        [DefaultValue(0)]
        public long DeltaFunds { get; set; }
        
        [ProtoMember(7, ValueTypes.String)]
        [DefaultValue(null)]
        public string ZoneName { get; set; }

        /// <summary>
        /// Indicates that moving in doesn't also require the player to follow this household
        /// </summary>
        [ProtoMember(8, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool PurchaseWithoutMoving { get; set; }
        
        /// <summary>
        /// Fixed64 always writes eight bytes rather than a varint, so every 64-bit value costs the
        /// same space.
        /// </summary>
        [ProtoMember(9, ValueTypes.Fixed64)]
        [DefaultValue(0)]
        public ulong NewVenueType { get; set; }
    }

	public class MoveOutData : ProtoMessageBase<MoveOutData>
	{
        [ProtoMember(1, ValueTypes.Bool)]        
        [DefaultValue(false)]
        public bool SellFurniture { get; set; }
        
        [ProtoMember(2, ValueTypes.Int64)]
        [DefaultValue(0)]
        public long DeltaFunds { get; set; }

        /// <summary>
        /// Indicates that moving out doesn't also require the player to follow this household
        /// </summary>
        [ProtoMember(3, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool SellWithoutMoving { get; set; }
    }
}
