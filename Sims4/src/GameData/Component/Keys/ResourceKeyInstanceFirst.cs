/*
 * Holds the same type, group and instance triple as ResourceKey, but declared instance first.
 * Implicit conversions to and from ResourceKey and ResourceKeyInverted copy each field by name.
 * The factories accept the fields in either order, or as 32-bit words laid out instance first.
 * Equality, hashing and ordering work on field values rather than declaration order, so they agree
 * with ResourceKey, and sorting still goes by type, then group, then instance.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Sims4.GameData.Component.Keys
{
    [DebuggerDisplay("{Instance}.{Type}!{Group}[{TagName}]")]
    public struct ResourceKeyInstanceFirst : IComparable<ResourceKey>, IComparable<ResourceKeyInstanceFirst>, IEquatable<ResourceKeyInstanceFirst>, IResourceKey
    {
        public static readonly ResourceKeyInstanceFirst Empty = new ResourceKeyInstanceFirst(0UL, 0U, 0U);

        internal ulong mInstance;
        internal uint mType;
        internal uint mGroup;

        public ResourceKeyInstanceFirst(UInt64 i, UInt32 t, UInt32 g)
        {
            this.mInstance = i;
            this.mType = t;
            this.mGroup = g;
        }

        public ulong Instance { get { return mInstance; } }
        public uint Type { get { return mType; } }
        public uint Group { get { return mGroup; } }
        public uint InstanceLo { [MethodImpl(MethodImplOptions.AggressiveInlining)] get { return (uint)mInstance; } }

        public uint InstanceHi { [MethodImpl(MethodImplOptions.AggressiveInlining)] get { return (uint)(mInstance >> 32); } }

        public bool IsEmpty
        {
            get { return (mInstance == 0L && mType == 0 && mGroup == 0); }
        }

        /// <summary>
        /// Reports true for this instance-first layout, as ResourceKeyInverted does; only
        /// ResourceKey reports false.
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
                mType = (uint)value;
            }
        }

        public static ResourceKeyInstanceFirst Create(UInt64 instance, UInt32 type, UInt32 group)
        {
            return new ResourceKeyInstanceFirst(instance, type, group);
        }

        public static ResourceKeyInstanceFirst Create(UInt32 type, UInt32 group, UInt64 instance)
        {
            // Accepts ResourceKey's argument order and stores the fields instance first.
            return new ResourceKeyInstanceFirst(instance, type, group);
        }

        public static ResourceKeyInstanceFirst Create(params UInt32[] array)
        {
            if (array == null)
            {
                return Empty;
            }
            var i = array.Length;
            // With three or more words, the first two form the instance with the low half first,
            // then the type follows, then an optional group. For example, {0x10, 0x20, 7} gives
            // instance 0x0000002000000010, type 7, group 0.
            if (i > 2) return new ResourceKeyInstanceFirst(((UInt64)array[1] << 32) | array[0], array[2], i > 3 ? array[3] : 0U);
            // With only two words, the first is the whole instance and the second is the type, so
            // word positions differ from the three-word case; {5, 7} gives instance 5, type 7.
            if (i > 1) return new ResourceKeyInstanceFirst(array[0], array[1], 0U);
            if (i > 0) return new ResourceKeyInstanceFirst(array[0], 0, 0U);
            return Empty;
        }

        public override int GetHashCode()
        {
            // Gives the same hash as ResourceKey for the same field values, so converted keys hash
            // alike.
            return (int)((uint)(mInstance >> 32) ^ (uint)(mInstance) ^ mType ^ mGroup);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ResourceKeyInstanceFirst)) return false;
            var rk = (ResourceKeyInstanceFirst)obj;
            return rk.mType == mType && rk.mInstance == mInstance && rk.mGroup == mGroup;
        }

        public bool Equals(ResourceKeyInstanceFirst other)
        {
            return other.mType == mType && other.mInstance == mInstance && other.mGroup == mGroup;
        }

        public override String ToString()
        {
            return ResourceKeyFormater.ToString(mType, mGroup, mInstance);
        }

        public String ToString(bool gitFormat)
        {
            return ResourceKeyFormater.ToString(mType, mGroup, mInstance, gitFormat);
        }

        public int CompareTo(ResourceKey other)
        {
            // Compares against a ResourceKey by type, then group, then instance, the same order
            // ResourceKey uses, despite the instance-first declaration.
            return mType == other.mType ? (mGroup == other.mGroup ? (mInstance == other.mInstance ? 0 : mInstance > other.mInstance ? 1 : -1) : (mGroup > other.mGroup ? 1 : -1)) : (mType > other.mType ? 1 : -1);
        }

        public int CompareTo(ResourceKeyInstanceFirst other)
        {
            return mType == other.mType ? (mGroup == other.mGroup ? (mInstance == other.mInstance ? 0 : mInstance > other.mInstance ? 1 : -1) : (mGroup > other.mGroup ? 1 : -1)) : (mType > other.mType ? 1 : -1);
        }

        public static bool operator ==(ResourceKeyInstanceFirst key1, ResourceKeyInstanceFirst key2)
        {
            if (ReferenceEquals(key1, key2))
            {
                return true;
            }
            return (key1.mType == key2.mType && key1.mGroup == key2.mGroup && key1.mInstance == key2.mInstance);
        }

        public static bool operator !=(ResourceKeyInstanceFirst key1, ResourceKeyInstanceFirst key2)
        {
            if (ReferenceEquals(key1, key2))
            {
                return false;
            }
            return !(key1.mType == key2.mType && key1.mGroup == key2.mGroup && key1.mInstance == key2.mInstance);
        }

        public static implicit operator ResourceKeyInstanceFirst(ResourceKey resourceKey)
        {
            // Every field is carried across; only the declaration order changes.
            return new ResourceKeyInstanceFirst(resourceKey.mInstance, resourceKey.mType, resourceKey.mGroup);
        }

        public static implicit operator ResourceKey(ResourceKeyInstanceFirst resourceKey)
        {
            return new ResourceKey(resourceKey.mType, resourceKey.mGroup, resourceKey.mInstance);
        }

        public static implicit operator ResourceKeyInstanceFirst(ResourceKeyInverted resourceKey)
        {
            return new ResourceKeyInstanceFirst(resourceKey.mInstance, resourceKey.mType, resourceKey.mGroup);
        }

        public static implicit operator ResourceKeyInverted(ResourceKeyInstanceFirst resourceKey)
        {
            // ResourceKeyInverted's constructor takes instance, group, type, which is why group
            // comes before type here.
            return new ResourceKeyInverted(resourceKey.mInstance, resourceKey.mGroup, resourceKey.mType);
        }
    }
}
