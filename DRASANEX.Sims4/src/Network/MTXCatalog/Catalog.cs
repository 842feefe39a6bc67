/*
 * Defines the protocol-buffer messages for a purchasable-content catalog and for recording which
 * entitlements have been seen. A Catalog carries a timestamp and a list of Product entries. Each
 * Product lists its per-country Price entries through Country, its child product ids and the
 * ResourceKey instances it covers. OfferList and ViewedEntitlements stand alone. Each ProtoMember
 * attribute fixes a wire tag and encoding, so changing a number or type alters how existing
 * encoded data is read. Where a DefaultValue differs from the CLR default, a property initializer
 * or constructor sets the same value.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;


#pragma warning disable 108, 1591

namespace DRASANEX.Sims4.Network.MTXCatalog
{
	/// <summary>
	/// Only Id, Offerid and IsBundle are marked Required; every other member is optional or
	/// repeated.
	/// </summary>
	public class Product : ProtoMessageBase<Product>
	{
        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong Id { get; set; }

        [ProtoMember(2, ValueTypes.String, Kind = LabelKinds.Required)]
        public string Offerid { get; set; }

        /// <summary>
        /// Packed repeated field: all ids are written as one length-delimited block of varints
        /// rather than one tagged entry per id, and ChildProductIds at tag 9 is encoded the same
        /// way.
        /// </summary>
        [ProtoMember(3, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] Children { get; set; }

        [ProtoMember(4, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public DRASANEX.Sims4.Network.ResourceKeys.ResourceKey[] Instances { get; set; }

        [ProtoMember(5, ValueTypes.String)]
        [DefaultValue(null)]
        public string Name { get; set; }

        [ProtoMember(6, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public Country[] Countries { get; set; }
        
        [ProtoMember(7, ValueTypes.Bool, Kind = LabelKinds.Required)]
        public bool IsBundle { get; set; }
        
        /// <summary>
        /// Enum values travel as their integers (Loose 0, Tight 1), so renumbering a member changes
        /// the meaning of stored data.
        /// </summary>
        public enum BundleContainment
        {
          Loose = 0,
          Tight = 1
        }
        
        [ProtoMember(8, ValueTypes.Enum)]
        [DefaultValue(0)]
        public BundleContainment ContainmentType { get; set; }

        [ProtoMember(9, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
        public ulong[] ChildProductIds { get; set; }

        [ProtoMember(10, ValueTypes.Int32)]
        [DefaultValue(0)]
        public int BundlePriority { get; set; }

        [ProtoMember(11, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint KeyNameHash { get; set; }

        [ProtoMember(12, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint KeyDescriptionHash { get; set; }

        [ProtoMember(13, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public uint KeyUpsellDescriptionHash { get; set; }

        [ProtoMember(14, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong ThumbnailResourceInstanceIdHash { get; set; }

        [ProtoMember(15, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool HiddenInCatalog { get; set; }

        /// <summary>
        /// The initializer matches the DefaultValue, so a new Product already holds the declared
        /// default; the same pairing holds for CelebrationPriority (400), IsAvailable,
        /// ShowInPackDetail and PackId (-1).
        /// </summary>
        [ProtoMember(16, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool IsPurchasable { get; set; } = true;

        [ProtoMember(17, ValueTypes.UInt32)]
        [DefaultValue(400L)]
        public uint CelebrationPriority { get; set; } = 400;

        [ProtoMember(18, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool LocalizedImages { get; set; }

        [ProtoMember(19, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool ShowVariants { get; set; }

        [ProtoMember(20, ValueTypes.UInt64)]
        [DefaultValue(0L)]
        public ulong KeyImage { get; set; }

        /// <summary>
        /// Written as the integer values 0 to 4; Type defaults to Cas (0).
        /// </summary>
        public enum ProductType
        {
            Cas = 0,
            Bb = 1,
            Gameplay = 2,
            GenericMtx = 3,
            InvalidMtx = 4
        }

        [ProtoMember(21, ValueTypes.Enum)]
        [DefaultValue(0)]
        public ProductType Type { get; set; }

        [ProtoMember(22, ValueTypes.String)]
        [DefaultValue(null)]
        public string ProductInfoURL { get; set; }

        [ProtoMember(23, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool IsAvailable { get; set; } = true;

        [ProtoMember(24, ValueTypes.Bool)]
        [DefaultValue(true)]
        public bool ShowInPackDetail { get; set; } = true;

        [ProtoMember(25, ValueTypes.Int32)]
        [DefaultValue(-1)]
        public int PackId { get; set; } = -1;
    }

    /// <summary>
    /// Holds offer id strings under one repeated tag; strings cannot be packed, so each is written
    /// as its own tagged entry.
    /// </summary>
    public class OfferList : ProtoMessageBase<OfferList>
    {

        [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Repeated)]
        public string[] OfferId { get; set; }

    }

    /// <summary>
    /// Top-level catalog message: a required Timestamp plus the Product list, each product encoded
    /// as a nested message under tag 2.
    /// </summary>
    public class Catalog : ProtoMessageBase<Catalog>
    {

        [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
        public ulong Timestamp { get; set; }

        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public Product[] Products { get; set; }

    }

    public class Country : ProtoMessageBase<Country>
    {

        [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Required)]
        public string CountryCode { get; set; }

        [ProtoMember(2, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public Price[] Prices { get; set; }

    }

    /// <summary>
    /// The first four fields are Required, while StartDate and EndDate are optional with a declared
    /// default of 0.
    /// </summary>
    public class Price : ProtoMessageBase<Price>
    {

        [ProtoMember(1, ValueTypes.Float, Kind = LabelKinds.Required)]
        public float PriceValue { get; set; }

        [ProtoMember(2, ValueTypes.String, Kind = LabelKinds.Required)]
        public string Currency { get; set; }

        [ProtoMember(3, ValueTypes.String, Kind = LabelKinds.Required)]
        public string CurrencyType { get; set; }

        [ProtoMember(4, ValueTypes.String, Kind = LabelKinds.Required)]
        public string PriceType { get; set; }
        
        [ProtoMember(5, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong StartDate { get; set; }
        
        [ProtoMember(6, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong EndDate { get; set; }

    }
    
    public class ViewedEntitlements : ProtoMessageBase<ViewedEntitlements>
    {

        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public EntitlementNotification[] Entitlements { get; set; }

    }

    public class EntitlementNotification : ProtoMessageBase<EntitlementNotification>
    {
        /// <summary>
        /// Sets ViewedState to New (1) so a new notification matches the DefaultValue(1L) on that
        /// property; without it the value would start at Invalid (0).
        /// </summary>
        public EntitlementNotification()
        {
            this.ViewedState = EntitlementNotificationViewedState.New;
        }

        public enum EntitlementNotificationTrialViewedState : uint
        {
            ExpiredTrialOrConverted = 1,

            TrialsNotSupported = 2,
        }

        public enum TrialViewedStateMask
        {
            ExpiredTrialOrConverted = 1,

            TrialsNotSupported = 2,
        }

        /// <summary>
        /// New, Celebrated and Used are the distinct bits 1, 2 and 4, while All is 255, every bit
        /// of the low byte set.
        /// </summary>
        public enum EntitlementNotificationViewedState : uint
        {
            Invalid = 0,
            New = 1,
            Celebrated = 2,
            Used = 4,
            All = 255
        }
        
        /// <summary>
        /// Still encoded at tag 1 but marked obsolete in favor of tag 5,
        /// EntitlementIdAtTrialExpirationOrConversion.
        /// </summary>
        [global::System.Obsolete("See EntitlementIdAtTrialExpirationOrConversion")]
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong EntitlementId { get; set; }

        /// <summary>
        /// Encoded as a UInt32 and exposed as a uint-backed enum, so the wire width and the enum
        /// width match.
        /// </summary>
        [ProtoMember(2, ValueTypes.UInt32)]
        [DefaultValue(1L)]
        public EntitlementNotificationViewedState ViewedState { get; set; }
        
        [ProtoMember(3, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong ProductId { get; set; }
        
        [ProtoMember(4, ValueTypes.UInt32)]
        [DefaultValue(0)]
        public EntitlementNotificationTrialViewedState TrialViewedState { get; set; }

        [ProtoMember(5, ValueTypes.UInt64)]
        [DefaultValue(0)]
        public ulong EntitlementIdAtTrialExpirationOrConversion { get; set; }
    }
}
