/*
 * Defines protobuf message types for saved calendar favourites. PersistableCalendarService holds
 * zero or more CalendarFavoriteData records, and each record pairs a fixed 64-bit household id
 * with an array of fixed 64-bit event ids.
 */
using ProtoBuffer.Serialization;
using System.ComponentModel;




namespace Calendar
{
  public class CalendarFavoriteData : ProtoMessageBase<CalendarFavoriteData>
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

    #region Repeated FavoritedEventIds
    /// <summary>
    /// Packed means all event ids go into one length-delimited block of 8 bytes each, rather than
    /// one tagged entry per id.
    /// </summary>
    [ProtoMember(2, ValueTypes.Fixed64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] FavoritedEventIds
    {
      get;
      set;
    }
    #endregion

  }

  public class PersistableCalendarService : ProtoMessageBase<PersistableCalendarService>
  {

    #region Repeated FavoriteData
    [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
    public CalendarFavoriteData[] FavoriteData
    {
      get;
      set;
    }
    #endregion

  }

}
