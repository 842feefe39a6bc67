/*
 * Defines messages for debug drawing grouped by named layer. DebugViz_LineSet holds Line entries,
 * each made of two Vector3 ends and a uint color. DebugViz_Layer carries lines and triangles as
 * raw byte arrays plus text entries, optionally tied to a zone id.
 * DebugViz_LayerUpdateNotification repeats only the layer name and zone id, so it identifies a
 * layer without carrying its contents.
 */
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DebugVisualization
{
	public class DebugViz_LineSet : ProtoMessageBase<DebugViz_LineSet>
	{
		public class Line : ProtoMessageBase<Line>
		{
			[ProtoMember(1, (ValueTypes)11, Kind = (LabelKinds)2)]
			public DRASANEX.Sims4.Network.Math.Vector3 Begin
			{
				get;
				set;
			}

			[ProtoMember(2, (ValueTypes)11, Kind = (LabelKinds)2)]
			public DRASANEX.Sims4.Network.Math.Vector3 End
			{
				get;
				set;
			}

			[ProtoMember(3, (ValueTypes)13, Kind = (LabelKinds)2)]
			public uint Color
			{
				get;
				set;
			}
		}

		[ProtoMember(1, (ValueTypes)11, Kind = (LabelKinds)3)]
		public Line[] Lines
		{
			get;
			set;
		}
	}

	public class DebugViz_Layer : ProtoMessageBase<DebugViz_Layer>
	{
		[ProtoMember(1, (ValueTypes)9, Kind = (LabelKinds)2)]
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// LinesData and TrisData are opaque bytes that nothing in this type parses. Their declared
		/// default is null rather than an empty array, so readers must check for null.
		/// </summary>
		[ProtoMember(2, (ValueTypes)12)]
		[System.ComponentModel.DefaultValue(null)]
		public byte[] LinesData
		{
			get;
			set;
		}

		[ProtoMember(3, (ValueTypes)4)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}

		[ProtoMember(4, (ValueTypes)11, Kind = (LabelKinds)3)]
		public DebugViz_Text[] TextSet
		{
			get;
			set;
		}

		[ProtoMember(5, (ValueTypes)12)]
		[System.ComponentModel.DefaultValue(null)]
		public byte[] TrisData
		{
			get;
			set;
		}
	}

	public class DebugViz_LayerUpdateNotification : ProtoMessageBase<DebugViz_LayerUpdateNotification>
	{
		[ProtoMember(1, (ValueTypes)9, Kind = (LabelKinds)2)]
		public string LayerName
		{
			get;
			set;
		}

		[ProtoMember(2, (ValueTypes)4)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong ZoneId
		{
			get;
			set;
		}
	}
}
