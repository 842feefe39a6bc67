/*
 * Identifies a resource by a 32-bit type, a 32-bit group and a 64-bit instance, and serves as a
 * nested protocol-buffer message through the tags on its three properties. Equality, hashing,
 * ordering and the == operator all compare just these three values. ToString writes the layouts
 * that ResourceKeyParser reads back. The shared Empty key is built read-only, so its setters
 * throw, while other keys stay mutable.
 */
using System;
using System.Runtime.CompilerServices;
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.ResourceKeys
{
	public class ResourceKey : IComparable, IComparable<ResourceKey>, IEquatable<ResourceKey>
	{
        /// <summary>
        /// Set only by the private constructor; the check sits in the property setters, so the
        /// internal fields can still be written directly.
        /// </summary>
        private readonly bool _isReadOnly;
		internal uint _type;
		[ProtoMember(1, ValueTypes.UInt32, Kind = LabelKinds.Required)]
		public uint Type
		{
			get => _type;
			set
			{
				if (_isReadOnly)
				    throw new NotSupportedException();
				_type = value;
			}
		}

		internal uint _group;
		[ProtoMember(2, ValueTypes.UInt32, Kind = LabelKinds.Required)]
		public uint Group
		{
			get => _group;
			set
			{
				if (_isReadOnly)
				    throw new NotSupportedException();
				_group = value;
			}
		}

		internal ulong _instance;
		[ProtoMember(3, ValueTypes.UInt64, Kind = LabelKinds.Required)]
		public ulong Instance
		{
			get => _instance;
			set
			{
				if (_isReadOnly)
				    throw new NotSupportedException();
				_instance = value;
			}
		}

        /// <summary>
        /// Read-only key whose fields stay zero, so IsEmpty is true; assigning Type, Group or
        /// Instance on it throws NotSupportedException.
        /// </summary>
        public static readonly ResourceKey Empty = new ResourceKey(true);

        public bool IsEmpty => _type == 0 && _group == 0 && _instance == 0;
        public bool IsReadOnly => _isReadOnly;

        private ResourceKey(bool readOnly)
        {
            _isReadOnly = readOnly;
        }

        public ResourceKey()
        {
        }

        public ResourceKey(uint type, uint group, ulong instance)
        {
            _type = type;
            _group = group;
            _instance = instance;
        }

        #region Equality Methods

        public bool Equals(uint type, uint group, ulong instance)
        {
            return _instance == instance && _group == group && _type == type;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ResourceKey);
        }

        public bool Equals(ResourceKey other)
        {
            if (other == null)
                return false;

            return _instance == other._instance && _group == other._group && _type == other._type;
        }

        /// <summary>
        /// Mixes type, group and the high then low 32-bit halves of the instance with multiply-add
        /// steps; unchecked lets overflow wrap. Only these fields are used, so equal keys give
        /// equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 385313670;

                hash = hash * -1521134295 + _type.GetHashCode();
                hash = hash * -1521134295 + _group.GetHashCode();
                hash = hash * -1521134295 + ((uint)(_instance >> 32)).GetHashCode();
                hash = hash * -1521134295 + ((uint)_instance).GetHashCode();

                return hash;
            }
        }

        #endregion

        #region IComparable Methods

        public int CompareTo(object other)
        {
            return CompareTo(other as ResourceKey);
        }

        /// <summary>
        /// Orders by type, then group, then instance; for example (1,2,9) sorts before (1,3,0)
        /// because group 2 is less than 3.
        /// </summary>
        public int CompareTo(ResourceKey other)
        {
            if (_type != other._type)
            {
                return _type < other._type ? -1 : 1;
            }

	        if (_group != other._group)
            {
		        return _group < other._group ? -1 : 1;
            }

            return _instance == other._instance ? 0 : (_instance < other._instance ? -1 : 1);
        }

        #endregion

        #region String Conversion Methods

        /// <summary>
        /// Writes group!instance.type as zero-padded lowercase hex, e.g. Type 1, Group 2, Instance
        /// 3 gives 0x00000002!0x0000000000000003.0x00000001.
        /// </summary>
        public override string ToString()
        {
            return $"0x{_group:x8}!0x{_instance:x16}.0x{_type:x8}";
        }

        /// <summary>
        /// With inverted set, the layout becomes type.group!instance, e.g.
        /// 0x00000001.0x00000002!0x0000000000000003.
        /// </summary>
        public string ToString(bool inverted)
        {
	        return !inverted
		        ? $"0x{_group:x8}!0x{_instance:x16}.0x{_type:x8}"
		        : $"0x{_type:x8}.0x{_group:x8}!0x{_instance:x16}";
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ResourceKey Parse(string s)
        {
	        return ResourceKeyParser.Parse(s);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool TryParse(string s, out ResourceKey result)
        {
	        return ResourceKeyParser.TryParse(s, out result);
        }

        #endregion

        #region Operators

        /// <summary>
        /// The reference check handles both-null and same-object cases first; a single null operand
        /// gives false.
        /// </summary>
        public static bool operator ==(ResourceKey key1,ResourceKey key2)
        {
        	if (ReferenceEquals(key1,key2))
        		return true;

        	if (key1 is null || key2 is null)
        		return false;

        	return key1._type == key2._type && key1._group == key2._group && key1._instance == key2._instance;
        }

        public static bool operator !=(ResourceKey key1, ResourceKey key2)
        {
	        return !(key1 == key2);
        }

        #endregion
    }
}
