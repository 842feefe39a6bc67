using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

using Sims4.UserData.Network.ResourceKeys;

namespace Sims4.UserData.Network.LotTemplatePB
{
    /// <summary>
    /// Field numbers are the wire format and field 2 is not used. Never renumber or reuse a number,
    /// or saved templates decode into the wrong members.
    /// </summary>
    [ProtoContract()]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectConverter))]
    [System.Diagnostics.DebuggerDisplay("ID = {id}, GUID = {object_def_guid64}")]
    public class LotObject
    {
        //This object's unique identifier
        [ProtoMember(1)]
        public UInt64 Id
        {
            get; 
            set;
        }

        //The quaternion and position of this object
        [ProtoMember(3)]
        public Math_Transform QuatPos
        {
            get;
            set;
        }

        //The type id for this objects def group
        //Note that the type is a label for which table this object exists in
        //The object def group may be overriden, so don't rely on it for decoding
        //Only combine this value with the binary objectdef resourceid key.
        [ProtoMember(4)]
        public UInt32 ObjectDefGuid
        {
            // ObjectDefGuid (field 4) and ObjectDefGuid64 (field 15) are separate fields. Setting
            // one never updates the other.
            get;
            set;
        }
        
        
        //The story level this object is located on
        [ProtoMember(5)]
        public int Level
        {
            // This is a signed int with no signed data format set, so protobuf-net writes a
            // negative level as a ten-byte varint.
            get;
            set;
        }

        //The id of the parent this object is attached to.
        [ProtoMember(6)]
        public UInt64 ParentId
        {
            get;
            set;
        }

        //The id of the slot-hash this object is attached to. (Slot hash is like name of the slot) default: 0
        [ProtoMember(7)]
        public UInt32 SlotHash
        {
            get;
            set;
        }

        //The id of the slot this object is attached to. (the index in the slots array)
        [ProtoMember(8)]
        public UInt32 SlotIndex
        {
            get;
            set;
        }

        //The Object's State Index
        [ProtoMember(9)]
        public UInt32 ObjectStateIdx
        {
            get;
            set;
        }

        //The Parent Type
        [ProtoMember(10)]
        public UInt32 ParentType
        {
            get;
            set;
        }

        //At-Level Location
        [ProtoMember(11)]
        public UInt64 ParentLocation
        {
            get;
            set;
        }

        //Light Color
        [ProtoMember(12)]
        public Vector3 LightColor
        {
            get;
            set;
        }

        //Scale
        [ProtoMember(13)]
        public Single Scale
        {
            get;
            set;
        }

        //LightDimmerValue
        [ProtoMember(14)]
        public float LightDimmerValue
        {
            get;
            set;
        }
     
        //The object def group (64 bit resource key)
        //Note that the type is a label for which table this object exists in
        //The object def group may be overriden, so don't rely on it for decoding
        //Only combine this value with the binary objectdef resourceid key.
        [ProtoMember(15)]
        public UInt64 ObjectDefGuid64
        {
            get;
            set;
        }

        //The id of the geostate (resourcekey group + instance)
        [ProtoMember(16)]
        public UInt32 GeoStateId
        {
            get;
            set;
        }

        //An optional resource key override for our model.
        [ProtoMember(17)]
        public ResourceKey ModelOverrideKey
        {
            get;
            set;
        }

        //The id of the materialstate (resourcekey group + instance)
        [ProtoMember(18)]
        public UInt32 MaterialStateId
        {
            get; 
            set;
        }

        /// <summary>
        /// Fields 19 to 24 are optional. DefaultValue lets protobuf-net skip a field equal to that
        /// value, so a zero written here reads back the same as an absent field.
        /// </summary>
        [ProtoMember(19, IsRequired = false), DefaultValue(0)]
        public UInt32 BuildbuyUseFlags { get; set; }
        
        [ProtoMember(20, IsRequired = false), DefaultValue(0L)] public UInt64 TextureId
        {
            get; 
            set;
        }
        
        /// <summary>
        /// Opaque bytes kept as a raw array. A null value means the field is not written.
        /// </summary>
        [ProtoMember(21, IsRequired = false), DefaultValue((string)null)] public byte[] Attributes
        {
            get; 
            set;
        }
        
        [ProtoMember(22, IsRequired = false), DefaultValue(0)] public UInt32 MaterialVariant
        {
            get; 
            set;
        }
        
        [ProtoMember(23, IsRequired = false), DefaultValue(0)] public UInt32 TextureEffect
        {
            get; 
            set;
        }
        
        /// <summary>
        /// Nothing here allocates the list, so code reading this record must handle null.
        /// </summary>
        [ProtoMember(24, IsRequired = false)] public List<Vector3> Multicolor
        {
            get;
            set;
        }
    }
}
