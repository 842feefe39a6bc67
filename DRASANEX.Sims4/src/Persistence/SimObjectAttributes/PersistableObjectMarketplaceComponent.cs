/*
 * Stores a marketplace listing for an object as one flat protobuf message. It holds a 32-bit sale
 * price, the seller's sim id, a buyer name string, and three 64-bit time values for expiration,
 * sale and delivery.
 */
namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
    public class PersistableObjectMarketplaceComponent : ProtoBuffer.Serialization.ProtoMessageBase<DRASANEX.Sims4.Persistence.SimObjectAttributes.PersistableObjectMarketplaceComponent>
    {
        /// <summary>
        /// The price is unsigned 32-bit, so it cannot be negative and its maximum is 4,294,967,295.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32), System.ComponentModel.DefaultValue(0)]
        public uint SalePrice { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong SellerSimId { get; set; }

        /// <summary>
        /// The buyer name has a declared default of null, and a new instance holds null until a
        /// name is assigned.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.String), System.ComponentModel.DefaultValue(null)]
        public string BuyerName { get; set; }

        /// <summary>
        /// The three time values are independent optional fields, and each defaults to zero.
        /// </summary>
        [ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong ExpirationTimerTime { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong SaleTimerTime { get; set; }

        [ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.UInt64), System.ComponentModel.DefaultValue(0)]
        public ulong DeliveryTimerTime { get; set; }

        public PersistableObjectMarketplaceComponent()
            : base()
        {
        }
    }
}
