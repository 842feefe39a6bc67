/*
 * Holds a package resource key as a type, a group and a 64-bit instance, declared type first.
 * Factory overloads include one that builds a key from 32-bit words. Equality covers all three
 * fields, the hash xors the four 32-bit words, and ordering goes by type, then group, then
 * instance. Text output is delegated to ResourceKeyFormater.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Sims4.GameData.Component.Keys
{
    /// <summary>Represents a package internal resource key by type, group and instance fields</summary>
    [DebuggerDisplay("{Type}.{Group}!{Instance}[{TagName}]")]
    public struct ResourceKey : IComparable<ResourceKey>, IEquatable<ResourceKey>, IResourceKey
    {

        /// <summary>
        /// All-zero key; IsEmpty is true exactly for keys equal to it.
        /// </summary>
        public static readonly ResourceKey Empty = new ResourceKey(0U, 0U, 0UL);

        /// <summary>The type part of the resource key, which normally identifies the resource type of the data pointed to by this key</summary>
        internal uint mType;
        /// <summary>The group part of the resource key, which normally identifies the collection of this key within the pack file</summary>
        internal uint mGroup;
        /// <summary>The instance part of the resource key, which normally identifies the data stream of this key within its group</summary>
        internal ulong mInstance;

        public ResourceKey(UInt32 t, UInt32 g, UInt64 i)
        {
            this.mType = t;
            this.mGroup = g;
            this.mInstance = i;
        }

        public uint Type { get { return mType; } }
        public uint Group { get { return mGroup; } }
        public ulong Instance { get { return mInstance; } }
        /// <summary>Instace.Lo part of resource instance</summary>
        public uint InstanceLo { [MethodImpl(MethodImplOptions.AggressiveInlining)] get { return (uint)mInstance; } }

        /// <summary>Instace.Hi part of resource instance</summary>
        public uint InstanceHi { [MethodImpl(MethodImplOptions.AggressiveInlining)] get { return (uint)(mInstance >> 32); } }

        public bool IsEmpty
        {
            get { return (mType == 0 && mGroup == 0 && mInstance == 0L); }
        }

        /// <summary>
        /// Marks this type-first layout; the two instance-first key types report true.
        /// </summary>
        public bool IsInverted { get { return false; } }

        public ResourceTagName TagName
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                // TagName is the type field viewed as a ResourceTagName. Setting it rewrites the
                // type, and because this is a struct, the change applies only to the copy it is
                // made through.
                return (ResourceTagName)mType;
            }
            set
            {
                mType = (uint)value;
            }
        }

        public static ResourceKey Create(uint type, uint group, ulong instance)
        {
            return new ResourceKey(type, group, instance);
        }

        /// <summary>
        /// Gives the same result as the other overload but takes the instance first; the argument
        /// types choose between the two.
        /// </summary>
        public static ResourceKey Create(ulong instance, uint type, uint group)
        {
            return new ResourceKey(type, group, instance);
        }

        public static ResourceKey Create(params UInt32[] array)
        {
            if (array == null)
            {
                return Empty;
            }
            var i = array.Length;
            // Words fill the type, then the group, then the instance. With one or two words the
            // rest stay zero, and a third word becomes the whole instance. A fourth word becomes
            // the instance's high half; for example, {1, 2, 0x10, 0x20} gives instance
            // 0x0000002000000010. Further words are ignored.
            return i > 2 ? new ResourceKey(array[0], array[1], i > 3 ? ((UInt64)array[3] << 32) | array[2] : ((UInt64)array[2])) : i > 1 ? new ResourceKey(array[0], array[1], 0UL) : i > 0 ? new ResourceKey(array[0], 0U, 0UL) : Empty;
        }

        public override int GetHashCode()
        {
            // Xors the instance's high and low halves with type and group. Every field takes part,
            // so equal keys always hash alike.
            return (int)((uint)(mInstance >> 32) ^ (uint)(mInstance) ^ mType ^ mGroup);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ResourceKey)) return false;
            var rk = (ResourceKey)obj;
            return rk.mType == mType && rk.mInstance == mInstance && rk.mGroup == mGroup;
        }

        public bool Equals(ResourceKey other)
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

        public String ToString(bool gitFormat, bool tagName)
        {
            return ResourceKeyFormater.ToString(mType, mGroup, mInstance, gitFormat, tagName);
        }

        public int CompareTo(ResourceKey other)
        {
            // Orders by type, then group, then instance, all as unsigned values, and returns only
            // -1, 0 or 1.
            return mType == other.mType ? (mGroup == other.mGroup ? (mInstance == other.mInstance ? 0 : mInstance > other.mInstance ? 1 : -1) : (mGroup > other.mGroup ? 1 : -1)) : (mType > other.mType ? 1 : -1);
        }

        public static bool operator ==(ResourceKey key1, ResourceKey key2)
        {
            if (ReferenceEquals(key1, key2))
            {
                return true;
            }
            // Compares the same three fields as Equals.
            return (key1.mType == key2.mType && key1.mGroup == key2.mGroup && key1.mInstance == key2.mInstance);
        }

        public static bool operator !=(ResourceKey key1, ResourceKey key2)
        {
            if (ReferenceEquals(key1, key2))
            {
                return false;
            }
            return !(key1.mType == key2.mType && key1.mGroup == key2.mGroup && key1.mInstance == key2.mInstance);
        }
    }
}
