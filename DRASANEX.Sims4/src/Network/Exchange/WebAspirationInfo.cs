/*
 * Protobuf message describing an aspiration for display: the display text and the description text
 * each come as a uint hash plus a string, followed by a normal and a high-resolution ResourceKey
 * icon and a primary WebTraitTracker. The class does not compute either hash from its string, so
 * the hash and the text are set independently. Every field is optional, with numbers defaulting to
 * 0 and strings and objects to null.
 */
using DRASANEX.Sims4.Network.ResourceKeys;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;
namespace DRASANEX.Sims4.Network.Exchange
{
  public class WebAspirationInfo : ProtoMessageBase<WebAspirationInfo>
  {
    [ProtoMember(1, ValueTypes.UInt32)]
    [DefaultValue(default (int))]
    public uint DisplayHash { get; set; }

    [ProtoMember(2, ValueTypes.String)]
    [DefaultValue(null)]
    public string DisplayString { get; set; }

    [ProtoMember(3, ValueTypes.UInt32)]
    [DefaultValue(default (int))]
    public uint DescriptionHash { get; set; }

    [ProtoMember(4, ValueTypes.String)]
    [DefaultValue(null)]
    public string DescriptionString { get; set; }

    [ProtoMember(5, ValueTypes.Object)]
    [DefaultValue(null)]
    public ResourceKey Icon { get; set; }

    [ProtoMember(6, ValueTypes.Object)]
    [DefaultValue(null)]
    public ResourceKey IconHighRes { get; set; }

    [ProtoMember(7, ValueTypes.Object)]
    [DefaultValue(null)]
    public WebTraitTracker PrimaryTrait { get; set; }
  }
}
