/*
 * Describes one pending delivery as a protocol-buffer message: a sim id and a tuning guid stored
 * as fixed eight-byte values, and an arrival time stored as a varint.
 */
using System;
using System.ComponentModel;
using ProtoBuffer;
using ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Persistence.GameplaySaveData
{
  public class Delivery : ProtoMessageBase<Delivery>
  {
    [ProtoMember(1, ValueTypes.Fixed64), DefaultValue(0)]
    public ulong SimId
    {
      get;
      set;
    }

    [ProtoMember(2, ValueTypes.Fixed64), DefaultValue(0)]
    public ulong DeliveryTuningGuid
    {
      get;
      set;
    }

    [ProtoMember(3, ValueTypes.UInt64), DefaultValue(0)]
    public ulong ExpectedArrivalTime
    {
      get;
      set;
    }
  }
}
