/*
 * Holds a resource key's type, group and instance, declared in instance, group, type order, the
 * reverse of ResourceKey. Equality, hashing and ordering use field values, so for the same triple
 * they match ResourceKey and ResourceKeyInstanceFirst. Conversions to and from this type are
 * defined on ResourceKeyInstanceFirst.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace Sims4.GameData.Component.Keys
{
    [DebuggerDisplay("{Instance}!{Group}.{Type}[{TagName}]")]
    public struct ResourceKeyInverted : IComparable<ResourceKeyInverted>, IComparable<ResourceKey>, IEquatable<ResourceKeyInverted>, IResourceKey
    {
        /// <summary>The instance part of the resource key, which normally identifies the data stream of this key within its group</summary>
        internal ulong mInstance;
        /// <summary>The group part of the resource key, which normally identifies the collection of this key within the pack file</summary>
        internal uint mGroup;
        /// <summary>The type part of the resource key, which normally identifies the resource type of the data pointed to by this key</summary>
        internal uint mType;

        public static readonly ResourceKeyInverted Empty = new ResourceKeyInverted(0UL, 0U, 0U);

        /// <summary>
        /// Parameters follow the declared order instance, group, type, so callers used to the other
        /// key types must swap type and group.
        /// </summary>
        public ResourceKeyInverted(ulong i, uint g, uint t)
        {
            this.mInstance = i;
            this.mGroup = g;
            this.mType = t;
        }

        public ulong Instance { get { return mInstance; } }
        public uint Group { get { return mGroup; } }
        public uint Type { get { return mType; } }
        /// <summary>Instace.Lo part of resource instance</summary>
        public uint InstanceLo { [MethodImpl(MethodImplOptions.AggressiveInlining)] get { return (uint)mInstance; } }

        /// <summary>Instace.Hi part of resource instance</summary>
        public uint InstanceHi { [MethodImpl(MethodImplOptions.AggressiveInlining)] get { return (uint)(mInstance >> 32); } }

        public bool IsEmpty
        {
            get { return (mType == 0 && mGroup == 0 && mInstance == 0L); }
        }

        /// <summary>
        /// Marks the instance-first layout; ResourceKey reports false.
        /// </summary>
        public bool IsInverted { get { return true; } }

        public ResourceTagName TagName
        {
            get
            {
                return (ResourceTagName)mType;
            }
            set
            {
                // Overwrites the type field of the copy it is set through.
                mType = (uint)value;
            }
        }

        public static ResourceKeyInverted Create(uint type, uint group, ulong instance)
        {
            // Takes the fields in ResourceKey's type, group, instance order and reorders them for
            // the constructor.
            return new ResourceKeyInverted(instance, group, type);
        }

        public static ResourceKeyInverted Create(ulong instance, uint group, uint type)
        {
            // Unlike ResourceKeyInstanceFirst's instance-first overload, this one expects group
            // before type, matching the declared order.
            return new ResourceKeyInverted(instance, group, type);
        }

        public override int GetHashCode()
        {
            // Xors the instance halves with type and group, so equal field values hash alike in
            // all three key layouts.
            return (int)((uint)(mInstance >> 32) ^ (uint)(mInstance) ^ mType ^ mGroup);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ResourceKeyInverted)) return false;
            var rk = (ResourceKeyInverted)obj;
            return rk.mType == mType && rk.mInstance == mInstance && rk.mGroup == mGroup;
        }

        public bool Equals(ResourceKeyInverted other)
        {
            return other.mType == mType && other.mInstance == mInstance && other.mGroup == mGroup;
        }

        public override String ToString()
        {
            // Calls ResourceKeyFormater with type, group, instance, the same arguments ResourceKey
            // passes, regardless of the declared order.
            return ResourceKeyFormater.ToString(mType, mGroup, mInstance);
        }

        public String ToString(bool gitFormat)
        {
            return ResourceKeyFormater.ToString(mType, mGroup, mInstance, gitFormat);
        }

        public int CompareTo(ResourceKey other)
        {
            // Sorts by type, then group, then instance, so comparisons against ResourceKey values
            // follow ResourceKey's own ordering.
            return mType == other.mType ? (mGroup == other.mGroup ? (mInstance == other.mInstance ? 0 : mInstance > other.mInstance ? 1 : -1) : (mGroup > other.mGroup ? 1 : -1)) : (mType > other.mType ? 1 : -1);
        }

        public int CompareTo(ResourceKeyInverted other)
        {
            return mType == other.mType ? (mGroup == other.mGroup ? (mInstance == other.mInstance ? 0 : mInstance > other.mInstance ? 1 : -1) : (mGroup > other.mGroup ? 1 : -1)) : (mType > other.mType ? 1 : -1);
        }

        public static bool operator ==(ResourceKeyInverted key1, ResourceKeyInverted key2)
        {
            if (ReferenceEquals(key1, key2))
            {
                return true;
            }
            // Compares all three fields, as Equals does.
            return (key1.mType == key2.mType && key1.mGroup == key2.mGroup && key1.mInstance == key2.mInstance);
        }

        public static bool operator !=(ResourceKeyInverted key1, ResourceKeyInverted key2)
        {
            if (ReferenceEquals(key1, key2))
            {
                return false;
            }
            return !(key1.mType == key2.mType && key1.mGroup == key2.mGroup && key1.mInstance == key2.mInstance);
        }
    }
}
