/*
 * Declares protocol-buffer message classes for route data: a surface identifier, a route node with
 * a required kind, an opaque byte payload and two transition flags, and three detail messages for
 * stairs, ladders and animation. Each class gets its encoding behaviour from ProtoMessageBase.
 * Each property's ProtoMember attribute fixes its wire tag and value type. Constructors assign the
 * non-zero defaults that the DefaultValue attributes only describe, so new instances already hold
 * those values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using DRASANEX.Sims4;

namespace DRASANEX.Sims4.Network.Routing
{
    /// <summary>
    /// Identifies a surface by two ids plus a kind number, Type, which starts at 1 rather than 0.
    /// </summary>
    public class SurfaceId : ProtoMessageBase<SurfaceId>
    {
        public SurfaceId()
        {
            // DefaultValue does not initialise a property, so without this assignment a new
            // SurfaceId would hold Type 0 while its attribute reports 1.
            Type = 1u;
        }
        /// <summary><b>Tag=1, ValueType=UINT64</b></summary>
        [ProtoMember(1, ValueTypes.UInt64)]
        [DefaultValue(0L)]
        public ulong PrimaryId { get; set; }
        /// <summary><b>Tag=2, ValueType=INT32</b></summary>
        [ProtoMember(2, ValueTypes.Int32)]
        [DefaultValue(0)]
        public int SecondaryId { get; set; }
        /// <summary><b>Tag=3, ValueType=UINT32</b></summary>
        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(1L)]
        public uint Type { get; set; }
    }
    /// <summary>
    /// Data is raw bytes, so nothing in this class ties its contents to one of the detail messages
    /// below.
    /// </summary>
    public class RouteNodeData : ProtoMessageBase<RouteNodeData>
    {
        /// <summary><b>Tag=1, ValueType=ENUM</b></summary>
        [ProtoMember(1, ValueTypes.Enum, Kind = LabelKinds.Required)]
        public RouteNodeData.DataType Type { get; set; }
        /// <summary><b>Tag=2, ValueType=BYTES</b></summary>
        [ProtoMember(2, ValueTypes.Bytes)]
        [DefaultValue((string)null)]
        public byte[] Data { get; set; }
        /// <summary><b>Tag=3, ValueType=BOOL</b></summary>
        [ProtoMember(3, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool DoStopTransition { get; set; }
        /// <summary><b>Tag=4, ValueType=BOOL</b></summary>
        [ProtoMember(4, ValueTypes.Bool)]
        [DefaultValue(false)]
        public bool DoStartTransition { get; set; }
        /// <summary>ENUM-Tag=1</summary>
        public enum DataType
        {
            /// <summary>
            /// DataType numbering starts at 1. A freshly constructed RouteNodeData therefore holds
            /// (DataType)0, which matches no member, and because Type is required and has no
            /// default, callers must set it. These numbers are what goes on the wire, so
            /// renumbering them changes the meaning of exchanged data.
            /// </summary>
            Stairs = 1,
            Animate = 2,
            Ladder = 3,
        }
    }
    public class RouteStairsData : ProtoMessageBase<RouteStairsData>
    {
        public RouteStairsData()
        {
            // Matches DefaultValue(1L) on StairsPerCycle. The required TraversingUp and StairCount
            // are left at false and 0 for the caller to set.
            StairsPerCycle = (uint)(1);
        }
        /// <summary><b>Tag=1, ValueType=BOOL</b></summary>
        [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
        public bool TraversingUp { get; set; }
        /// <summary><b>Tag=2, ValueType=UINT32</b></summary>
        [ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint StairCount { get; set; }
        /// <summary><b>Tag=3, ValueType=UINT32</b></summary>
        [ProtoMember(3, ValueTypes.UInt32)]
        [DefaultValue(0L)]
        public uint WalkStyle { get; set; }
        /// <summary><b>Tag=4, ValueType=UINT32</b></summary>
        [ProtoMember(4, ValueTypes.UInt32)]
        [DefaultValue(1L)]
        public uint StairsPerCycle { get; set; }
    }

    public class RouteLadderData : ProtoMessageBase<RouteLadderData>
    {
        /// <summary>ENUM-Tag=3</summary>
        public enum RouteLadderDataLadderType
        {
            /// <summary >ENUM</summary>
            Ocean = 0,
            /// <summary >ENUM</summary>
            Build = 1,
        }

        /// <summary>ENUM-Tag=4</summary>
        public enum RouteLadderDataPortalAlignment
        {
            /// <summary >ENUM</summary>
            Front = 0,
            /// <summary >ENUM</summary>
            Left = 1,
            /// <summary >ENUM</summary>
            Right = 2,
        }
        public RouteLadderData()
        {
            // Ocean and Front are both the zero members, so these assignments give the same state
            // as unset enums and agree with the DefaultValue attributes below.
            LadderType = RouteLadderDataLadderType.Ocean;
            PortalAlignment = RouteLadderDataPortalAlignment.Front;
        }
        /// <summary>BOOL(Required)-Tag=1</summary>
        [ProtoMember(1, ValueTypes.Bool, Kind = LabelKinds.Required)]
        public bool TraversingUp { get; set; }
        /// <summary>UINT32(Required)-Tag=2</summary>
        [ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Required)]
        public uint StepCount { get; set; }
        /// <summary>ENUM-Tag=3</summary>
        [ProtoMember(3, ValueTypes.Enum)]
        [DefaultValue(RouteLadderDataLadderType.Ocean)]
        public RouteLadderDataLadderType LadderType { get; set; }
        /// <summary>ENUM-Tag=4</summary>
        [ProtoMember(4, ValueTypes.Enum)]
        [DefaultValue(RouteLadderDataPortalAlignment.Front)]
        public RouteLadderDataPortalAlignment PortalAlignment { get; set; }
    }
    /// <summary>
    /// Carries one required byte array, ArbData, whose contents this class does not interpret.
    /// </summary>
    public class RouteAnimateData : ProtoMessageBase<RouteAnimateData>
    {
        /// <summary><b>Tag=1, ValueType=BYTES</b></summary>
        [ProtoMember(1, ValueTypes.Bytes, Kind = LabelKinds.Required)]
        public byte[] ArbData { get; set; }
    }
}
