/*
 * Saves one signed Int32 value. As a non-zigzag varint, a negative value takes 10 bytes and a
 * small positive one takes one byte.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Persistence.SimObjectAttributes
{
  public class PersistableRetailComponent : ProtoMessageBase<PersistableRetailComponent>
  {
    [ProtoMember(1, ValueTypes.Int32)]
    [DefaultValue(0)]
    public int CachedValue { get; set; }
  }
}
