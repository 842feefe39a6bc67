/*
 * Holds a resource key whose type, group and 64-bit instance can all be changed after
 * construction. Equality, hashing, ordering and the == and != operators all compare these same
 * three fields by value. ToString delegates to ResourceKeyFormater. Because the fields are mutable
 * and feed GetHashCode, changing a key while it is stored in a hashed collection leaves it under
 * the wrong hash, where lookups no longer find it.
 */
using System;
using System.Diagnostics;

namespace Sims4.GameData.Component.Keys
{
    [DebuggerDisplay("{Type}.{Group}!{Instance}[{TagName}]")]
    public class ResourceKeyMutable : IComparable<ResourceKeyMutable>, IEquatable<ResourceKeyMutable>, IResourceKey
    {
        /// <summary>
        /// These fields are internal, so code in the same assembly can write them directly without
        /// going through the property setters.
        /// </summary>
        internal UInt32 mType;
        internal UInt32 mGroup;
        internal UInt64 mInstance;

        #region Constructors

        /// <summary>
        /// Leaves all three fields at zero; Empty relies on this.
        /// </summary>
        private ResourceKeyMutable()
        {
        }

        public ResourceKeyMutable(UInt32 t, UInt32 g, UInt64 i)
        {
            mType = t; mGroup = g; mInstance = i;
        }

        /// <summary>
        /// Takes the instance first and forwards to the (type, group, instance) constructor, so
        /// both constructors build identical keys from the same three values.
        /// </summary>
        public ResourceKeyMutable(UInt64 i, UInt32 t, UInt32 g) : this(t, g, i)
        {
        }
        #endregion

        #region Properties

        public UInt32 Type { 
            get { return mType; }
            set { mType = value; }
        }

        public UInt32 Group
        {
            get { return mGroup; }
            set { mGroup = value; }
        }

        public UInt64 Instance
        {
            get { return mInstance; }
            set { mInstance = value; }
        }

        /// <summary>
        /// Returns the low 32 bits of the instance. The setter replaces only those bits and keeps
        /// the high half; for example, instance 0x1111111122222222 with InstanceLo = 5 becomes
        /// 0x1111111100000005.
        /// </summary>
        public UInt32 InstanceLo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
            get { return (uint)mInstance; }
            set { mInstance = unchecked(value | (mInstance & 0xFFFFFFFF00000000UL)); }
        }

        /// <summary>
        /// Returns the high 32 bits of the instance. The setter shifts the value up and keeps the
        /// low half; for example, 0x1111111122222222 with InstanceHi = 5 becomes
        /// 0x0000000522222222.
        /// </summary>
        public UInt32 InstanceHi
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
            get { return unchecked((uint)(mInstance >> 32)); }
            set { mInstance = unchecked(((UInt64)value << 32) | (mInstance & 0x00000000FFFFFFFFUL)); }
        }

        /// <summary>
        /// This is true only when type, group and instance are all zero, which is the state Empty
        /// returns.
        /// </summary>
        public bool IsEmpty
        {
            get { return mType == 0 && mGroup == 0 && mInstance == 0; }
        }
        
        public bool IsInverted
        {
            get { return false; }
        }
        
        /// <summary>
        /// Reinterprets Type as a ResourceTagName. The setter writes Type itself, so the two
        /// properties always hold the same number.
        /// </summary>
        public ResourceTagName TagName
        {
            get { return (ResourceTagName)mType; }
            set { mType = (UInt32)value; }
        }
        #endregion

        #region Methods
        #region Equals and Co
        /// <summary>
        /// ResourceKey Empty value, ie (0, 0, 0)
        /// </summary>
        public static ResourceKeyMutable Empty
        {
            // Each read allocates a new key, so a caller that mutates the result does not affect
            // keys returned by other reads of Empty.
            get { return new ResourceKeyMutable(); }
        }

        /// <summary>
        /// Combines the type, group and both halves of the instance.
        /// </summary>
        /// <returns>Hash of the ResourceKey</returns>
        public override int GetHashCode()
        {
            // XORs the two instance halves with type and group. Equal keys always hash alike, but
            // XOR lets different keys collide; for example, type 1/group 2 and type 2/group 1 with
            // the same instance give the same hash.
            return unchecked((int)(mInstance >> 32) ^ (int)mInstance ^ (int)mType ^ (int)mGroup);
        }

        /// <summary>
        /// Overridden Equals method that compares another ResourceKeyMutable.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            ResourceKeyMutable rk = obj as ResourceKeyMutable;
            // A null argument, or an object of another type, yields false. The casts to object
            // make the null check a reference comparison instead of a call to the overloaded !=
            // operator.
            return (object)rk != null && rk.mType == mType && rk.mInstance == mInstance && rk.mGroup == mGroup;
        }

        public bool Equals(ResourceKeyMutable other)
        {
            return (object)other != null && other.mType == mType && other.mInstance == mInstance && other.mGroup == mGroup;
        }

        public override string ToString()
        {
            return ResourceKeyFormater.ToString(mType, mGroup, mInstance, false, false);
        }

        public string ToString(bool gitFormat)
        {
            return ResourceKeyFormater.ToString(mType, mGroup, mInstance, gitFormat, false);
        }

        /// <summary>
        /// Orders keys by type, then group, then instance, each compared as an unsigned number; for
        /// example, (1, 5, 0) sorts before (2, 0, 0) because type is compared first. A null other
        /// returns 1, so null sorts before any key.
        /// </summary>
        public int CompareTo(ResourceKeyMutable other)
        {
            if ((object)other == null)
                return 1;

            if (mType == other.mType)
            {
                if (mGroup == other.mGroup)
                {
                    return (mInstance == other.mInstance) ? 0 : ((mInstance > other.mInstance) ? 1 : -1);
                }
                else
                {
                    return (mGroup > other.mGroup) ? 1 : -1;
                }
            }
            else
            {
                return (mType > other.mType) ? 1 : -1;
            }
        }

        /// <summary>
        /// Equality operator.  Compares the type, group and id.
        /// </summary>
        /// <param name="key1">ResourceKey to compare</param>
        /// <param name="key2">ResourceKey to compare to</param>
        /// <returns>True if equal, false otherwise</returns>
        public static bool operator == (ResourceKeyMutable key1, ResourceKeyMutable key2)
        {      
            // Returns true for the same reference, including both sides being null. After that
            // check, a single null side means the keys are unequal.
            if ((object)key1 == (object)key2)
                return true;

            if ((object)key1 == null || (object)key2 == null)
                return false;

            if (key1.mType == key2.mType && key1.mGroup == key2.mGroup && key1.mInstance == key2.mInstance)
                return true;

            return false;
        }

        /// <summary>
        /// Inequality operator.  Compares the type, group and id.
        /// </summary>
        /// <param name="key1">ResourceKey to compare</param>
        /// <param name="key2">ResourceKey to compare to</param>
        /// <returns>False if equal, true otherwise</returns>
        public static bool operator != (ResourceKeyMutable key1, ResourceKeyMutable key2)
        {
            // Mirrors the == operator, returning its negation for every pair of inputs.
            if ((object)key1 == (object)key2)
                return false;

            if ((object)key1 == null || (object)key2 == null)
                return true;

            if (key1.mType != key2.mType || key1.mGroup != key2.mGroup || key1.mInstance != key2.mInstance)
                return true;

            return false;
        }
        #endregion
        #endregion
    }
}
