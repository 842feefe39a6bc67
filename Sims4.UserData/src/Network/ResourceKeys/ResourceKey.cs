/*
 * Defines a resource key as a Type, Group and Instance triple with value equality, plus a protobuf
 * wrapper for a list of keys. Equals, == and != all compare the three fields, so two separately
 * built keys with the same numbers are equal. GetHashCode mixes the same three fields, so equal
 * keys hash alike. Changing a field after a key is stored in a hash set or dictionary changes its
 * hash, and the entry can then no longer be found.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Sims4.UserData.Network.ResourceKeys
{
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ResourceKey
    {
        public ResourceKey() { }

        public ResourceKey(uint type, uint group, ulong instance)
        {
            Type = type;
            Group = group;
            Instance = instance;
        }

        [ProtoMember(1)]
        public uint Type { get; set; }

        [ProtoMember(2)]
        public uint Group { get; set; }

        [ProtoMember(3)]
        public ulong Instance { get; set; }

        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                // A non-null argument that is not a ResourceKey falls through to object.Equals,
                // which compares references and returns false here; base.Equals(null) also gives
                // false.
                var rkey = obj as ResourceKey;
                if (rkey != null)
                {
                    if ((Type == rkey.Type) &&
                        (Group == rkey.Group) &&
                        (Instance == rkey.Instance))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The high 32 bits of Instance are XORed into the low bits, then Type and Group are
            // mixed in, and the cast keeps the low 32 bits in the default unchecked context. For
            // example, Type 1, Group 0 and Instance 0x100000000 give 0x100000001, then XOR 1 gives
            // 0x100000000, which casts to 0. Collisions are resolved by Equals.
            return (int)(Instance ^ (Instance >> 32) ^ Type ^ Group);
        }

        public override string ToString()
        {
            // new ResourceKey(1, 2, 3) prints "0x00000001!0x00000002!0x0000000000000003": 8, 8 and
            // 16 zero-padded hex digits joined by "!".
            return string.Format("0x{0:x8}!0x{1:x8}!0x{2:x16}", Type, Group, Instance);
        }

        public static bool operator ==(ResourceKey key1, ResourceKey key2)
        {
            // ReferenceEquals handles the same instance and two nulls first. Using == on
            // ResourceKey operands inside this operator would call it again without end.
            if (ReferenceEquals(key1, key2))
            {
                return true;
            }
            else if (ReferenceEquals(key1, null) || ReferenceEquals(key2, null))
            {
                return false;
            }
            else
            {
                return ((key1.Type == key2.Type) &&
                        (key1.Group == key2.Group) &&
                        (key1.Instance == key2.Instance));
            }
        }

        /// <summary>
        /// Mirrors == branch for branch, so a != b is always the negation of a == b, including for
        /// null operands.
        /// </summary>
        public static bool operator !=(ResourceKey key1, ResourceKey key2)
        {
            if (ReferenceEquals(key1, key2))
            {
                return false;
            }
            else if (ReferenceEquals(key1, null) || ReferenceEquals(key2, null))
            {
                return true;
            }
            else
            {
                return ((key1.Type != key2.Type) ||
                        (key1.Group != key2.Group) ||
                        (key1.Instance != key2.Instance));
            }
        }
    }
    [ProtoContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ResourceKeyList
    {
        [ProtoMember(1)]
        public System.Collections.Generic.List<ResourceKey> ResourceKeys
        {
            get;
            set;
        }

        public override string ToString()
        {
            // A null list reports "count: 0", the same text as an empty list.
            if (ResourceKeys != null)
            {
                return "count: " + ResourceKeys.Count;
            }
            else
            {
                return "count: 0";
            }
        }
    }
}
