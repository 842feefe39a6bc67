/*
 * Protobuf message with two optional fields, a base URI string defaulting to null and a uint named
 * Foldermodulos whose declared default is 0.
 */
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;
namespace DRASANEX.Sims4.Network.Exchange
{
  public class ExchangeWebserverUri : ProtoMessageBase<ExchangeWebserverUri>
  {
    [ProtoMember(1, ValueTypes.String)]
    [DefaultValue(null)]
    public string Baseuri { get; set; }

    [ProtoMember(2, ValueTypes.UInt32)]
    [DefaultValue(default (int))]
    public uint Foldermodulos { get; set; }
  }
}
