/*
 * One review icon: a localized title, a localized description and an image reference given as a
 * ResourceKey message.
 */
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Network.Localization;
using DRASANEX.Sims4.Network.ResourceKeys;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class ReviewIconData : ProtoMessageBase<ReviewIconData>
    {
		[ProtoMember(1, ValueType=ValueTypes.TYPE_MESSAGE)]
		[DefaultValue(null)]
		public LocalizedString Title
		{
			get;
			set;
		}
		
		[ProtoMember(2, ValueType=ValueTypes.TYPE_MESSAGE)]
		[DefaultValue(null)]
		public LocalizedString Desc
		{
			get;
			set;
		}
		
		/// <summary>
		/// Nested message rather than a plain id, so the whole key is written as one
		/// length-delimited field 3.
		/// </summary>
		[ProtoMember(3, ValueType=ValueTypes.TYPE_MESSAGE)]
		[DefaultValue(null)]
		public ResourceKey Icon
		{
			get;
			set;
		}
		
    }
}
