/*
 * Carries a list of entitlement records, each a nested Entitlement message under repeated tag 1.
 */
using System;
using ProtoBuffer;
using ProtoBuffer.Serialization;


#pragma warning disable 108, 1591

namespace DRASANEX.Sims4.Network.MTXEntitlement
{
	public class ListOfEntitlements : ProtoMessageBase<ListOfEntitlements>
	{

        [ProtoMember(1, ValueTypes.Message, Kind = LabelKinds.Repeated)]
        public ListOfEntitlements.Entitlement[] Entitlements { get; set; }

        /// <summary>
        /// Holds two 64-bit ids, Id and EntitlementId, plus the 32-bit UseCount and
        /// EntitlementVersion; all four are Required, so an encoded record must contain each of
        /// them.
        /// </summary>
        public class Entitlement : ProtoMessageBase<Entitlement>
        {
          
            [ProtoMember(1, ValueTypes.UInt64, Kind = LabelKinds.Required)]        
            public ulong Id { get; set; }
          
            [ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Required)]        
            public uint UseCount { get; set; }
            
            [ProtoMember(3, ValueTypes.UInt64, Kind = LabelKinds.Required)]        
            public ulong EntitlementId { get; set; }
            
            [ProtoMember(4, ValueTypes.UInt32, Kind = LabelKinds.Required)]        
            public uint EntitlementVersion { get; set; }
        
        }
      
    }
  
}
