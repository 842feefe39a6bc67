/*
 * Defines protocol-buffer message contracts for two areas: routes that move objects along timed
 * nodes, and restaurant menus and orders. Each class derives from ProtoMessageBase of itself, and
 * each property carries a ProtoMember attribute that fixes its wire field number and value kind.
 * Route is the root of the routing tree: it holds nodes, goals, events, bounding and obstacle
 * polygons, and followers, and followers can nest further followers through SlaveData. ShowMenu,
 * Order and RestaurantConfiguration build on Menu, Course, RecipeItem and SimOrder. Fields marked
 * Required or Repeated have no DefaultValue attribute; optional fields declare the value an unset
 * field holds.
 */
namespace DRASANEX.Sims4.Network.Routing
{
	/// <summary>
	/// One timed waypoint of a route. Location and Time are Required, so every encoded node must
	/// carry them. The other seven fields are optional and fall back to their DefaultValue when
	/// absent. The field numbers 1 to 9 are the wire identity, so renumbering a property changes
	/// which bytes it reads.
	/// </summary>
	public class RouteNode : ProtoBuffer.Serialization.ProtoMessageBase<RouteNode>
	{
		/// <summary>
		/// The type here is a Transform. It is not the Location message declared further down, even
		/// though the property has the same name.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public DRASANEX.Sims4.Network.Math.Transform Location { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Float, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public float Time { get; set; }

		/// <summary>
		/// Action and WalkStyle are plain uint codes and are not interpreted here. A node decoded
		/// without these fields holds 0.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0u)]
		public uint Action { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0u)]
		public uint WalkStyle { get; set; }

		/// <summary>
		/// Null is the default, so a node without a surface reference leaves this property unset
		/// rather than holding an empty SurfaceId.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public SurfaceId RoutingSurfaceId { get; set; }

		/// <summary>
		/// PortalObjectId and SurfaceObjectId both use varint UInt64 encoding and default to 0 when
		/// the field is missing.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.UInt64)]
		[System.ComponentModel.DefaultValue(0L)]
		public ulong PortalObjectId { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public RouteNodeData NodeData { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(8, ProtoBuffer.Serialization.ValueTypes.UInt64)]
		[System.ComponentModel.DefaultValue(0L)]
		public ulong SurfaceObjectId { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(9, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(false)]
		public bool IsProcedural { get; set; }
	}

	/// <summary>
	/// Placement record in which every field is optional. A fresh instance has a null Transform and
	/// zeros for Level, ParentId, JointNameHash and SlotHash.
	/// </summary>
	public class Location : ProtoBuffer.Serialization.ProtoMessageBase<Location>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public DRASANEX.Sims4.Network.Math.Transform Transform { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Int32)]
		[System.ComponentModel.DefaultValue(0)]
		public int Level { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong ParentId { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0)]
		public uint JointNameHash { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0)]
		public uint SlotHash { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public SurfaceId SurfaceId { get; set; }
	}

	/// <summary>
	/// A target transform together with a weight and a radius. Only Location is Required.
	/// </summary>
	public class GoalPoint : ProtoBuffer.Serialization.ProtoMessageBase<GoalPoint>
	{
		public GoalPoint()
		{
			// The constructor values match the DefaultValue attributes below. For example, new
			// GoalPoint() already reports Weight 1 and Radius 0.123 before any field is read, so
			// an encoded goal that omits both decodes with those same numbers.
			Weight = 1f;
			Radius = 0.123f;
		}

		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public DRASANEX.Sims4.Network.Math.Transform Location { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(1f)]
		public float Weight { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0.123f)]
		public float Radius { get; set; }
	}

	/// <summary>
	/// Wraps a single Vector2 so that points can be stored as a repeated message field inside
	/// RoutePolygon.
	/// </summary>
	public class RoutePoint : ProtoBuffer.Serialization.ProtoMessageBase<RoutePoint>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public DRASANEX.Sims4.Network.Math.Vector2 Pos { get; set; }
	}

	/// <summary>
	/// A two-dimensional outline built from RoutePoint entries, plus an optional surface reference.
	/// Points is Repeated and is exposed as an array, so each vertex is one field-1 entry and the
	/// order of entries is the vertex order.
	/// </summary>
	public class RoutePolygon : ProtoBuffer.Serialization.ProtoMessageBase<RoutePolygon>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public RoutePoint[] Points { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public SurfaceId RoutingSurfaceId { get; set; }
	}

	/// <summary>
	/// Groups several polygons into one message. Route.ObstaclePolygons is an array of these, which
	/// gives two levels of nesting: a Route holds a list of RoutePolygons, and each RoutePolygons
	/// holds a list of RoutePolygon.
	/// </summary>
	public class RoutePolygons : ProtoBuffer.Serialization.ProtoMessageBase<RoutePolygons>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public RoutePolygon[] Polygons { get; set; }
	}

	/// <summary>
	/// A timed event along a route. Type and Time are Required, while Id, Duration, Tag, Skippable
	/// and Data are optional.
	/// </summary>
	public class RouteEvent : ProtoBuffer.Serialization.ProtoMessageBase<RouteEvent>
	{
		public RouteEvent()
		{
			// Skippable starts as true so that it agrees with its DefaultValue(true). Without this
			// line a new event would hold false, which differs from the declared default.
			Skippable = true;
		}

		/// <summary>
		/// Enum values travel as their integer numbers. Renaming a member is harmless on the wire,
		/// but changing its number changes what existing data means.
		/// </summary>
		public enum RouteEventType
		{
			PortalEnter = 0,
			PortalExit = 1,
			PortalChangeOpacity = 2,
			ControllerEvent = 3,
			BarrierEvent = 4,
		}

		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64)]
		[System.ComponentModel.DefaultValue(0L)]
		public ulong Id { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Enum, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public RouteEvent.RouteEventType Type { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Float, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public float Time { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0f)]
		public float Duration { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.UInt64)]
		[System.ComponentModel.DefaultValue(0L)]
		public ulong Tag { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool Skippable { get; set; }

		/// <summary>
		/// The payload is kept as raw bytes and this message does not interpret it. Nothing in this
		/// file ties a Type value to a payload class, although the message names below echo the
		/// enum members.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.Bytes)]
		[System.ComponentModel.DefaultValue(null)]
		public byte[] Data { get; set; }
	}

	/// <summary>
	/// Carries the portal id as a Required field and an entry side that defaults to front.
	/// </summary>
	public class PortalEnterEvent : ProtoBuffer.Serialization.ProtoMessageBase<PortalEnterEvent>
	{
		public PortalEnterEvent()
		{
			// EnteringFront is set to true here to match DefaultValue(true), so an event decoded
			// without field 2 still reads as entering from the front.
			EnteringFront = true;
		}

		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public ulong PortalObjectId { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(true)]
		public bool EnteringFront { get; set; }
	}

	public class PortalExitEvent : ProtoBuffer.Serialization.ProtoMessageBase<PortalExitEvent>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public ulong PortalObjectId { get; set; }
	}

	/// <summary>
	/// Every field here is optional and defaults to zero.
	/// </summary>
	public class PortalChangeOpacityEvent : ProtoBuffer.Serialization.ProtoMessageBase<PortalChangeOpacityEvent>
	{
		/// <summary>
		/// Fixed64 writes exactly eight bytes, unlike the varint UInt64 used for the other ids in
		/// this file. Switching this property to UInt64 would change the wire bytes, and existing
		/// readers would then parse the field differently.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Fixed64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong ObjectId { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0f)]
		public float Opacity { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0f)]
		public float Duration { get; set; }
	}

	/// <summary>
	/// Targets an object with a numeric event id, a data kind and an optional byte payload.
	/// ObjectId, EventId and DataType are Required.
	/// </summary>
	public class ControllerEvent : ProtoBuffer.Serialization.ProtoMessageBase<ControllerEvent>
	{
		/// <summary>
		/// The enum uses an explicit uint base. Its members Uint32, Float and Arb match by name the
		/// three single-field wrapper messages that follow.
		/// </summary>
		public enum ControllerEventDataType : uint
		{
			Uint32 = 0,
			Float = 1,
			Arb = 2,
		}

		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public ulong ObjectId { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public uint EventId { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Enum, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public ControllerEvent.ControllerEventDataType DataType { get; set; }

		/// <summary>
		/// Data defaults to null, so an event without a payload has no byte array at all rather
		/// than an empty one.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Bytes)]
		[System.ComponentModel.DefaultValue(null)]
		public byte[] Data { get; set; }
	}

	/// <summary>
	/// Single-field wrapper whose one value defaults to 0 when absent.
	/// </summary>
	public class ControllerEventUInt32 : ProtoBuffer.Serialization.ProtoMessageBase<ControllerEventUInt32>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0u)]
		public uint Data { get; set; }
	}

	public class ControllerEventFloat : ProtoBuffer.Serialization.ProtoMessageBase<ControllerEventFloat>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0f)]
		public float Data { get; set; }
	}

	/// <summary>
	/// Unlike the two other wrappers, this byte field is Required, so an encoded instance must
	/// include it.
	/// </summary>
	public class ControllerEventARB : ProtoBuffer.Serialization.ProtoMessageBase<ControllerEventARB>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Bytes, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public byte[] Data { get; set; }
	}

	/// <summary>
	/// Four tuning values, all optional and all defaulting to zero. A message with no fields set
	/// therefore decodes to OctaveCount 0 and all three distances and the frequency at 0.
	/// </summary>
	public class NoiseParameters : ProtoBuffer.Serialization.ProtoMessageBase<NoiseParameters>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0)]
		public uint OctaveCount { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0f)]
		public float Frequency { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0f)]
		public float MaxXDistance { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0f)]
		public float MaxZDistance { get; set; }
	}

	public class SpringParameters : ProtoBuffer.Serialization.ProtoMessageBase<SpringParameters>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0f)]
		public float Tension { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0f)]
		public float Damping { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0f)]
		public float VelocityScale { get; set; }
	}

	/// <summary>
	/// Bundles the noise and spring settings. Both default to null, so either one may be absent.
	/// </summary>
	public class FishtailParameters : ProtoBuffer.Serialization.ProtoMessageBase<FishtailParameters>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public NoiseParameters NoiseBehavior { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public SpringParameters SpringBehavior { get; set; }
	}

	/// <summary>
	/// How a follower is positioned relative to its parent. It is used as the element type of
	/// SlaveData.Offset.
	/// </summary>
	public class AttachmentInfo : ProtoBuffer.Serialization.ProtoMessageBase<AttachmentInfo>
	{
		public AttachmentInfo()
		{
			// These two assignments mirror DefaultValue(3.1415f) and DefaultValue(0.25f) below. A
			// new instance and a decoded instance that omits fields 3 and 4 therefore hold the
			// same numbers.
			AngleConstraint = 3.1415f;
			Radius = 0.25f;
		}

		/// <summary>
		/// FollowLeader is 0, which makes it the declared default for Type. The member Fishtail has
		/// the same name as the FishtailBehavior field below.
		/// </summary>
		public enum RoutingFormationFollowType
		{
			FollowLeader = 0,
			Chain = 1,
			Fishtail = 2,
		}

		/// <summary>
		/// ParentOffset and Offset are both optional Vector2 messages and stay null when they are
		/// not sent.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public DRASANEX.Sims4.Network.Math.Vector2 ParentOffset { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public DRASANEX.Sims4.Network.Math.Vector2 Offset { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(3.1415f)]
		public float AngleConstraint { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0.25f)]
		public float Radius { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0u)]
		public uint Flags { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Enum)]
		[System.ComponentModel.DefaultValue(AttachmentInfo.RoutingFormationFollowType.FollowLeader)]
		public AttachmentInfo.RoutingFormationFollowType Type { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public FishtailParameters FishtailBehavior { get; set; }
	}

	/// <summary>
	/// A pair of uint walk style codes, each defaulting to 0. SlaveData carries a list of these.
	/// </summary>
	public class WalkStyleOverride : ProtoBuffer.Serialization.ProtoMessageBase<WalkStyleOverride>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0u)]
		public uint FromWalkstyle { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0u)]
		public uint ToWalkstyle { get; set; }
	}

	/// <summary>
	/// One follower entry. Slaves holds further SlaveData entries, so followers form a tree of any
	/// depth, and each level is encoded as nested messages.
	/// </summary>
	public class SlaveData : ProtoBuffer.Serialization.ProtoMessageBase<SlaveData>
	{
		public enum SlaveDataType
		{
			None = 0,
			FollowAttachment = 1,
			PairedChild = 2,
		}

		/// <summary>
		/// Id is the only Required field. Type falls back to None when it is absent.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public ulong Id { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Enum)]
		[System.ComponentModel.DefaultValue(SlaveData.SlaveDataType.None)]
		public SlaveData.SlaveDataType Type { get; set; }

		/// <summary>
		/// Despite its singular name, Offset is a repeated array of AttachmentInfo.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public AttachmentInfo[] Offset { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public WalkStyleOverride[] WalkstyleOverrides { get; set; }

		/// <summary>
		/// The field numbers jump from 4 to 10 and 11. Tag 10 is also the number Route uses for its
		/// own Slaves list, so both levels read followers from the same tag.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(10, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public SlaveData[] Slaves { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(11, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public DRASANEX.Sims4.Network.Math.Transform FinalLocationOverride { get; set; }
	}

	/// <summary>
	/// Root routing message. Id is Required, and every list field is Repeated and exposed as an
	/// array.
	/// </summary>
	public class Route : ProtoBuffer.Serialization.ProtoMessageBase<Route>
	{
		public Route()
		{
			// Track and Mask are set here to match their DefaultValue attributes. 4294967295u is
			// 0xFFFFFFFF, which equals uint.MaxValue with all 32 bits set.
			Track = 10000u;
			Mask = 4294967295u;
		}

		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public ulong Id { get; set; }

		/// <summary>
		/// Nodes keeps the order of the encoded field-2 entries. Each node's Time is stored
		/// alongside its transform.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public RouteNode[] Nodes { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Float)]
		[System.ComponentModel.DefaultValue(0f)]
		public float Time { get; set; }

		/// <summary>
		/// AbsoluteTimeMs is a ulong that defaults to 0. Time is a separate float that also
		/// defaults to 0.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong AbsoluteTimeMs { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public GoalPoint[] Goals { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public RouteEvent[] Events { get; set; }

		/// <summary>
		/// BoundsPolygons is a flat list of RoutePolygon. ObstaclePolygons, by contrast, nests one
		/// level deeper through RoutePolygons.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(7, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public RoutePolygon[] BoundsPolygons { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(8, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(10000u)]
		public uint Track { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(9, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public RoutePolygons[] ObstaclePolygons { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(10, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public SlaveData[] Slaves { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(11, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(4294967295u)]
		public uint Mask { get; set; }
	}
}

namespace DRASANEX.Sims4.Network.Restaurant
{
	/// <summary>
	/// A single menu entry. RecipeId is Required, while ItemType and PriceOverride are optional.
	/// </summary>
	public class RecipeItem : ProtoBuffer.Serialization.ProtoMessageBase<RecipeItem>
	{
		public enum RecipeItemType
		{
			Normal = 0,
			Special = 1,
		}

		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public ulong RecipeId { get; set; }

		/// <summary>
		/// DefaultValue(0) corresponds to RecipeItemType.Normal, so an item decoded without field 2
		/// counts as Normal.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Enum)]
		[System.ComponentModel.DefaultValue(0)]
		public RecipeItem.RecipeItemType ItemType { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Int32)]
		[System.ComponentModel.DefaultValue(0)]
		public int PriceOverride { get; set; }
	}

	/// <summary>
	/// A repeated list of recipe items together with a uint tag that defaults to 0.
	/// </summary>
	public class Course : ProtoBuffer.Serialization.ProtoMessageBase<Course>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public RecipeItem[] Items { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0)]
		public uint CourseTag { get; set; }
	}

	/// <summary>
	/// A Menu is only a repeated list of courses. ShowMenu and RestaurantConfiguration both embed
	/// it.
	/// </summary>
	public class Menu : ProtoBuffer.Serialization.ProtoMessageBase<Menu>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind=ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public Course[] Courses { get; set; }
	}

	/// <summary>
	/// A list of SimOrder entries, a meal cost that defaults to 0, and a recommendation flag that
	/// defaults to false.
	/// </summary>
	public class SimOrders : ProtoBuffer.Serialization.ProtoMessageBase<SimOrders>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public SimOrder[] Orders { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0)]
		public uint MealCost { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(false)]
		public bool IsRecommendation { get; set; }
	}

	/// <summary>
	/// Links one sim id, which is Required, to an optional recipe id, a lock flag and a course tag.
	/// </summary>
	public class SimOrder : ProtoBuffer.Serialization.ProtoMessageBase<SimOrder>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public ulong SimId { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong RecipeId { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(false)]
		public bool Locked { get; set; }
		/// <summary>
		/// CourseTag has the same name and uint type as Course.CourseTag.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0)]
		public uint CourseTag { get; set; }
	}

	/// <summary>
	/// Menu is Required here. SimOrders and SimIds are repeated lists that can be empty.
	/// </summary>
	public class ShowMenu : ProtoBuffer.Serialization.ProtoMessageBase<ShowMenu>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Required)]
		public Menu Menu { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public SimOrder[] SimOrders { get; set; }

		/// <summary>
		/// Packed mode writes all SimIds as one length-delimited block of varints instead of one
		/// tag per value. The reader must expect the packed form, so changing PackMode changes the
		/// wire bytes.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.UInt64, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated, PackMode = ProtoBuffer.Serialization.ProtoPackMode.Packed)]
		public ulong[] SimIds { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(false)]
		public bool ChefOrder { get; set; }

		/// <summary>
		/// RunningBillTotal is a uint that defaults to 0. ChefOrder and RecommendOrder are separate
		/// flags that both default to false.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(5, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0)]
		public uint RunningBillTotal { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(6, ProtoBuffer.Serialization.ValueTypes.Bool)]
		[System.ComponentModel.DefaultValue(false)]
		public bool RecommendOrder { get; set; }
	}

	/// <summary>
	/// Holds only a repeated list of SimOrder, without the menu or flags that ShowMenu carries.
	/// </summary>
	public class Order : ProtoBuffer.Serialization.ProtoMessageBase<Order>
	{
		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public SimOrder[] SimOrders { get; set; }
	}

	/// <summary>
	/// Every field is optional. A fresh instance has zero ids, a null CustomMenu and no outfits.
	/// </summary>
	public class RestaurantConfiguration : ProtoBuffer.Serialization.ProtoMessageBase<RestaurantConfiguration>
	{
		/// <summary>
		/// These outfit enum values are not referenced by any field in this class.
		/// </summary>
		public enum RestaurantOutfitType
		{
			MaleChef = 0,
			FemaleChef = 1,
			MaleWaiter = 2,
			FemaleWaiter = 3,
			MaleHost = 4,
			FemaleHost = 5,
		}

		[ProtoBuffer.Serialization.ProtoMember(1, ProtoBuffer.Serialization.ValueTypes.UInt32)]
		[System.ComponentModel.DefaultValue(0)]
		public uint AttireId { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(2, ProtoBuffer.Serialization.ValueTypes.UInt64)]
		[System.ComponentModel.DefaultValue(0)]
		public ulong PresetId { get; set; }

		[ProtoBuffer.Serialization.ProtoMember(3, ProtoBuffer.Serialization.ValueTypes.Message)]
		[System.ComponentModel.DefaultValue(null)]
		public Menu CustomMenu { get; set; }

		/// <summary>
		/// The element type comes from the Venue namespace. Each outfit is one repeated field-4
		/// entry.
		/// </summary>
		[ProtoBuffer.Serialization.ProtoMember(4, ProtoBuffer.Serialization.ValueTypes.Message, Kind = ProtoBuffer.Serialization.LabelKinds.Repeated)]
		public DRASANEX.Sims4.Network.Venue.CareerOutfit[] Outfits { get; set; }
	}
}
