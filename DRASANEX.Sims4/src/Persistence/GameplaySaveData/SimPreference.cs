/*
 * Saves which objects sims prefer, grouped by zone. ObjectPreferenceTracker holds
 * ZonePreferenceData entries, and each of those carries a zone id, a preference tag and the
 * SimPreference records for it. Every numeric field here is a varint, so small ids encode in fewer
 * bytes.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
  public class SimPreference : ProtoMessageBase<SimPreference>
  {
    [ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
    public ulong SimId
    {
      get;
      set;
    }

    [ProtoMember(2, ValueTypes.UInt64), DefaultValue(0)]
    public ulong ObjectId
    {
      get;
      set;
    }

    /// <summary>
    /// SubrootIndex is a signed Int64, so a negative index takes ten bytes on the wire.
    /// </summary>
    [ProtoMember(3, ValueTypes.Int64), DefaultValue(0)]
    public long SubrootIndex
    {
      get;
      set;
    }
  }

    public class ZonePreferenceData : ProtoMessageBase<ZonePreferenceData>
    {
        [ProtoMember(1, ValueTypes.UInt64), DefaultValue(0)]
        public ulong ZoneId
        {
            get;
            set;
        }

        [ProtoMember(2, ValueTypes.UInt64), DefaultValue(0)]
        public ulong PreferenceTag
        {
            get;
            set;
        }

        [ProtoMember(3, ValueTypes.Object, Kind = LabelKinds.Repeated)]
        public SimPreference[] SimPreferences
        {
            get;
            set;
        }
    }

    public class ObjectPreferenceTracker : ProtoMessageBase<ObjectPreferenceTracker>
    {
        [ProtoMember(1, ValueTypes.Object, Kind = LabelKinds.Repeated)]
        public ZonePreferenceData[] ZonePreferenceDatas
        {
            get;
            set;
        }
    }
}
