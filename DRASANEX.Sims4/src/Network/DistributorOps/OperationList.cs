/*
 * Wraps repeated field 1 of Operation messages so a batch travels as one message; the Operations
 * array is null on a new instance.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pbd = global::ProtoBuffer.Serialization;
namespace DRASANEX.Sims4.Network.DistributorOps {
  public class OperationList : pbd::ProtoMessageBase<OperationList> {

    #region Properties
    [pbd::ProtoMember(1, pbd::ValueTypes.Message, Kind=pbd::LabelKinds.Repeated)]
    public  global::DRASANEX.Sims4.Network.DistributorOps.Operation[]  Operations { get; set; }
    #endregion

  }

}

#endregion Designer generated code
