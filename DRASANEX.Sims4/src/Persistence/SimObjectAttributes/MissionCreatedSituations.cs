/*
 * Lists the situation ids tied to one zone id. MissionObjectiveData nests a repeated list of these
 * messages in its field 3.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class MissionCreatedSituations : ProtoMessageBase<MissionCreatedSituations>
  {
    [ProtoMember(1, ValueTypes.UInt64)]
    [DefaultValue(0)]
    public ulong ZoneId { get; set; }

    [ProtoMember(2, ValueTypes.UInt64, Kind = LabelKinds.Repeated, PackMode = ProtoPackMode.Packed)]
    public ulong[] SituationIds { get; set; }
  }
}
