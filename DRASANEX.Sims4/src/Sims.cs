/*
 * Defines protobuf message types that ProtoBuffer.Serialization reads and writes. On each
 * property, the ProtoMember attribute gives the field number, the wire type and whether the field
 * is single, required or repeated. The types nest: an AchievementMsg holds AchievementList groups
 * that hold AchievementItem records, a UserEntitlementMap holds UserEntitlement records, a
 * UserShoppingCart holds UserShoppingCartItem records, and a UMMessage holds AttributeList entries
 * of strings. GameInstanceInfoPB describes one zone, and the remaining types wrap id lists, single
 * values and household-to-sim id sets. No type does more than store properties, except that
 * UserEntitlement starts InstallState at 100.
 */
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;



namespace DRASANEX.Sims4
{
  namespace ECommerceServices
  {
    namespace UMMessage
    {
      /// <summary>
      /// Carries a list of string lists. Each element of Messages is an AttributeList, written as
      /// its own field-1 submessage in array order.
      /// </summary>
      public class UMMessage : ProtoMessageBase<UMMessage>
      {
        /// <summary>
        /// Nested message type, so its full name on the C# side is UMMessage.AttributeList. Each
        /// instance is encoded as a length-delimited submessage inside field 1 of the outer
        /// UMMessage.
        /// </summary>
        public class AttributeList : ProtoMessageBase<AttributeList>
        {
          #region Repeated Attributes
          [ProtoMember(1, ValueTypes.String, Kind = LabelKinds.Repeated)]
          public string[] Attributes
          {
            get;
            set;
          }
          #endregion

        }


        #region Repeated Messages
        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public UMMessage.AttributeList[] Messages
        {
          get;
          set;
        }
        #endregion

      }

    }
  }
  namespace S4Common
  {
    /// <summary>
    /// Packs its ids as fixed 8-byte values in one length-delimited block, so n ids take 8n payload
    /// bytes whatever their size. Uint64List below uses the costlier one-submessage-per-value form
    /// instead.
    /// </summary>
    public class IdList : ProtoMessageBase<IdList>
    {

      #region Repeated Ids
      [ProtoMember(1, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
      public ulong[] Ids
      {
        get;
        set;
      }
      #endregion

    }
    /// <summary>
    /// Describes one zone. ZoneId is required, while the other four fields are optional and come
    /// out as 0 or null when absent, which matches their DefaultValue attributes.
    /// </summary>
    public class GameInstanceInfoPB : ProtoMessageBase<GameInstanceInfoPB>
    {

      #region ZoneId
      /// <summary>
      /// Under proto2 rules, an encoded GameInstanceInfoPB without field 1 is not a valid message,
      /// so senders must always set ZoneId.
      /// </summary>
      [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
      public ulong ZoneId
      {
        get;
        set;
      }
      #endregion

      #region WorldId
      [ProtoMember(2, ValueTypes.UInt32)]
      [System.ComponentModel.DefaultValue(0)]
      public uint WorldId
      {
        get;
        set;
      }
      #endregion

      #region NeighborhoodName
      [ProtoMember(3, ValueTypes.String)]
      [System.ComponentModel.DefaultValue(null)]
      public string NeighborhoodName
      {
        get;
        set;
      }
      #endregion

      #region ZoneName
      [ProtoMember(4, ValueTypes.String)]
      [System.ComponentModel.DefaultValue(null)]
      public string ZoneName
      {
        get;
        set;
      }
      #endregion

      #region ZoneSessionId
      [ProtoMember(5, ValueTypes.UInt64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong ZoneSessionId
      {
        get;
        set;
      }
      #endregion

    }
    /// <summary>
    /// One entitlement record. Its dates, ids and SKU are varint UInt64, its states are UInt32, and
    /// TrialState is typed through the nested enum.
    /// </summary>
    public class UserEntitlement : ProtoMessageBase<UserEntitlement>
    {
      /// <summary>
      /// DefaultValue attributes are metadata only and assign nothing. InstallState is therefore
      /// set here so that a new instance holds the same 100 its attribute declares, while every
      /// other property keeps its CLR default of 0.
      /// </summary>
      public UserEntitlement()
      {
        this.InstallState = 100U;
      }

      /// <summary>
      /// Single-bit mask. TrialActive (16) and TrialExpired (17) both have this bit set, while None
      /// (0) and Converted (1) do not, so state &amp; MaskTrialEntitlement is nonzero exactly for
      /// the two trial states.
      /// </summary>
      public enum TrialStateMask : uint
      {
        MaskTrialEntitlement = 16, // 0x00000010
      }

      /// <summary>
      /// The low bit separates Converted from None and TrialExpired from TrialActive. Combined with
      /// the 16 bit, this gives the four named values.
      /// </summary>
      public enum UserEntitlementTrialState : uint
      {
        None = 0U,
        Converted = 1U,
        TrialActive = 16, // 0x00000010
        TrialExpired = 17, // 0x00000011
      }
      #region EntitlementId
      [ProtoMember(1, ValueTypes.UInt64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong EntitlementId
      {
        get;
        set;
      }
      #endregion

      #region Version
      [ProtoMember(2, ValueTypes.UInt32)]
      [System.ComponentModel.DefaultValue(0)]
      public uint Version
      {
        get;
        set;
      }
      #endregion

      #region ProductId
      [ProtoMember(3, ValueTypes.UInt64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong ProductId
      {
        get;
        set;
      }
      #endregion

      #region LastModifiedDate
      [ProtoMember(4, ValueTypes.UInt64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong LastModifiedDate
      {
        get;
        set;
      }
      #endregion

      #region ProductSku
      [ProtoMember(5, ValueTypes.UInt64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong ProductSku
      {
        get;
        set;
      }
      #endregion

      #region ViewState
      [ProtoMember(6, ValueTypes.UInt32)]
      [System.ComponentModel.DefaultValue(0U)]
      public uint ViewState
      {
        get;
        set;
      }
      #endregion

      #region InstallState
      /// <summary>
      /// This is the only numeric field here whose default is 100 rather than 0, so keep the
      /// attribute and the constructor in step if either changes.
      /// </summary>
      [ProtoMember(7, ValueTypes.UInt32)]
      [System.ComponentModel.DefaultValue(100U)]
      public uint InstallState
      {
        get;
        set;
      }
      #endregion

      #region TerminateDate
      [ProtoMember(9, ValueTypes.UInt64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong TerminateDate
      {
        get;
        set;
      }
      #endregion

      #region TrialState
      /// <summary>
      /// Declared as the enum but encoded as UInt32, which matches the enum's uint underlying type.
      /// </summary>
      [ProtoMember(10, ValueTypes.UInt32)]
      [System.ComponentModel.DefaultValue(0)]
      public UserEntitlement.UserEntitlementTrialState TrialState
      {
        get;
        set;
      }
      #endregion

      #region GrantDate
      [ProtoMember(11, ValueTypes.UInt64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong GrantDate
      {
        get;
        set;
      }
      #endregion

      #region TrialViewState
      [ProtoMember(12, ValueTypes.UInt32)]
      [System.ComponentModel.DefaultValue(0)]
      public uint TrialViewState
      {
        get;
        set;
      }
      #endregion

    }
    /// <summary>
    /// Entitlements are held as a plain array in wire order, not keyed by EntitlementId.
    /// LastModifiedDate here is a UInt64 that belongs to the whole set rather than to one
    /// entitlement.
    /// </summary>
    public class UserEntitlementMap : ProtoMessageBase<UserEntitlementMap>
    {

      #region Repeated Entitlements
      [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
      public UserEntitlement[] Entitlements
      {
        get;
        set;
      }
      #endregion

      #region LastModifiedDate
      [ProtoMember(2, ValueTypes.UInt64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong LastModifiedDate
      {
        get;
        set;
      }
      #endregion

    }
    /// <summary>
    /// One achievement record. Ids and counters are varint UInt32, text fields stay null when
    /// absent, and the grant and expiry dates are UInt64.
    /// </summary>
    public class AchievementItem : ProtoMessageBase<AchievementItem>
    {

      #region Id
      [ProtoMember(1, ValueTypes.UInt32)]
      [System.ComponentModel.DefaultValue(0)]
      public uint Id
      {
        get;
        set;
      }
      #endregion

      #region Progress
      [ProtoMember(2, ValueTypes.UInt32)]
      [System.ComponentModel.DefaultValue(0)]
      public uint Progress
      {
        get;
        set;
      }
      #endregion

      #region Totalpoints
      [ProtoMember(3, ValueTypes.UInt32)]
      [System.ComponentModel.DefaultValue(0)]
      public uint Totalpoints
      {
        get;
        set;
      }
      #endregion

      #region Repeatcount
      [ProtoMember(4, ValueTypes.UInt32)]
      [System.ComponentModel.DefaultValue(0)]
      public uint Repeatcount
      {
        get;
        set;
      }
      #endregion

      #region Name
      [ProtoMember(5, ValueTypes.String)]
      [System.ComponentModel.DefaultValue(null)]
      public string Name
      {
        get;
        set;
      }
      #endregion

      #region Desc
      [ProtoMember(6, ValueTypes.String)]
      [System.ComponentModel.DefaultValue(null)]
      public string Desc
      {
        get;
        set;
      }
      #endregion

      #region How to
      [ProtoMember(7, ValueTypes.String)]
      [System.ComponentModel.DefaultValue(null)]
      public string Howto
      {
        get;
        set;
      }
      #endregion

      #region Imageid
      [ProtoMember(8, ValueTypes.String)]
      [System.ComponentModel.DefaultValue(null)]
      public string Imageid
      {
        get;
        set;
      }
      #endregion

      #region Grantdate
      [ProtoMember(9, ValueTypes.UInt64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong Grantdate
      {
        get;
        set;
      }
      #endregion

      #region Expiredate
      [ProtoMember(10, ValueTypes.UInt64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong Expiredate
      {
        get;
        set;
      }
      #endregion

    }
    /// <summary>
    /// Groups achievement records under a list name and a game name, keeping the records in array
    /// order.
    /// </summary>
    public class AchievementList : ProtoMessageBase<AchievementList>
    {

      #region Name
      [ProtoMember(1, ValueTypes.String)]
      [System.ComponentModel.DefaultValue(null)]
      public string Name
      {
        get;
        set;
      }
      #endregion

      #region Gamename
      [ProtoMember(2, ValueTypes.String)]
      [System.ComponentModel.DefaultValue(null)]
      public string Gamename
      {
        get;
        set;
      }
      #endregion

      #region Repeated Achievements
      [ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
      public AchievementItem[] Achievements
      {
        get;
        set;
      }
      #endregion

    }
    /// <summary>
    /// Top of the achievement hierarchy: a result code and a mode, followed by zero or more
    /// AchievementList groups.
    /// </summary>
    public class AchievementMsg : ProtoMessageBase<AchievementMsg>
    {

      #region Resultcode
      /// <summary>
      /// Typed Int32 rather than SInt32, so under protobuf encoding a negative result code takes a
      /// ten-byte varint.
      /// </summary>
      [ProtoMember(1, ValueTypes.Int32)]
      [System.ComponentModel.DefaultValue(0)]
      public int Resultcode
      {
        get;
        set;
      }
      #endregion

      #region Mode
      [ProtoMember(2, ValueTypes.UInt32)]
      [System.ComponentModel.DefaultValue(0)]
      public uint Mode
      {
        get;
        set;
      }
      #endregion

      #region Repeated Lists
      [ProtoMember(3, ValueTypes.Message, Kind = LabelKinds.Repeated)]
      public AchievementList[] Lists
      {
        get;
        set;
      }
      #endregion

    }
    /// <summary>
    /// One cart line. Fields 1 and 6 carry an entitlement tag, once as text and once as a UInt64,
    /// and nothing in this type keeps the two in step.
    /// </summary>
    public class UserShoppingCartItem : ProtoMessageBase<UserShoppingCartItem>
    {

      #region EntitlementTag
      [ProtoMember(1, ValueTypes.String)]
      [System.ComponentModel.DefaultValue(null)]
      public string EntitlementTag
      {
        get;
        set;
      }
      #endregion

      #region OfferId
      [ProtoMember(2, ValueTypes.String)]
      [System.ComponentModel.DefaultValue(null)]
      public string OfferId
      {
        get;
        set;
      }
      #endregion

      #region Quantity
      [ProtoMember(3, ValueTypes.UInt32)]
      [System.ComponentModel.DefaultValue(0)]
      public uint Quantity
      {
        get;
        set;
      }
      #endregion

      #region OverridePrice
      /// <summary>
      /// A double is a fixed 64-bit wire value. Because 0.0 is also the CLR default, an unset price
      /// and a zero price look the same after decoding.
      /// </summary>
      [ProtoMember(4, ValueTypes.Double)]
      [System.ComponentModel.DefaultValue(0.0)]
      public double OverridePrice
      {
        get;
        set;
      }
      #endregion

      #region UnitPrice
      [ProtoMember(5, ValueTypes.Double)]
      [System.ComponentModel.DefaultValue(0.0)]
      public double UnitPrice
      {
        get;
        set;
      }
      #endregion

      #region IentitlementTag
      [ProtoMember(6, ValueTypes.UInt64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong IentitlementTag
      {
        get;
        set;
      }
      #endregion

      #region EntryId
      [ProtoMember(7, ValueTypes.UInt64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong EntryId
      {
        get;
        set;
      }
      #endregion

    }
    /// <summary>
    /// Holds cart lines in array order, together with a last-modified value for the whole cart.
    /// </summary>
    public class UserShoppingCart : ProtoMessageBase<UserShoppingCart>
    {

      #region Repeated Items
      [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
      public UserShoppingCartItem[] Items
      {
        get;
        set;
      }
      #endregion

      #region LastModifiedDate
      /// <summary>
      /// Held as a string, unlike the UInt64 LastModifiedDate of UserEntitlementMap, so comparing
      /// the two needs a conversion.
      /// </summary>
      [ProtoMember(2, ValueTypes.String)]
      [System.ComponentModel.DefaultValue(null)]
      public string LastModifiedDate
      {
        get;
        set;
      }
      #endregion

    }
  }
  namespace S4Common
  {
    /// <summary>
    /// This second S4Common block adds to the same namespace as the first. Uint64Value wraps one
    /// required ulong so it can stand as a message, for example as an element of Uint64List.
    /// </summary>
    public class Uint64Value : ProtoMessageBase<Uint64Value>
    {
      #region Required Value
      [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]
      public ulong Value
      {
        get;
        set;
      }
      #endregion

    }
    /// <summary>
    /// Each value is its own submessage: tag, length, inner tag, then a varint. For the value 5,
    /// one element takes four bytes (0x0A, 0x02, 0x08, 0x05), whereas IdList stores each id in a
    /// flat 8 bytes inside one packed block.
    /// </summary>
    public class Uint64List : ProtoMessageBase<Uint64List>
    {

      #region Repeated Values
      [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
      public Uint64Value[] Values
      {
        get;
        set;
      }
      #endregion

    }
    /// <summary>
    /// Wraps one required bool, which protobuf encodes as a one-byte varint of 0 or 1.
    /// </summary>
    public class BoolValue : ProtoMessageBase<BoolValue>
    {
      #region Required Value
      [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
      public bool Value
      {
        get;
        set;
      }
      #endregion

    }
    /// <summary>
    /// Same layout as CalendarFavoriteData: a fixed 8-byte household id, followed by a packed block
    /// of fixed 8-byte sim ids.
    /// </summary>
    public class HouseholdSimIds : ProtoMessageBase<HouseholdSimIds>
    {

      #region HouseholdId
      [ProtoMember(1, ValueTypes.Fixed64)]
      [System.ComponentModel.DefaultValue(0)]
      public ulong HouseholdId
      {
        get;
        set;
      }
      #endregion

      #region Repeated SimIds
      [ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
      public ulong[] SimIds
      {
        get;
        set;
      }
      #endregion

    }
  }
}
