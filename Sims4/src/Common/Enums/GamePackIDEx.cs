/*
 * Pairs a GamePackID with a display name and a release order, and reads and writes a
 * colon-separated name:id:order text form. ToLongString writes that form and FromName parses it
 * back, filling gaps from the enum's own names and from Pack lookups. Equality and hashing use the
 * id alone unless the id is NOTDEFINED, in which case the name also counts. The ordering operators
 * look only at the id.
 */
using System;
using System.Diagnostics;

namespace Sims4.Common.Enums
{
    [DebuggerDisplay("{Name}:{Value}")]
    public struct GamePackIDEx
    {
        /// <summary>
        /// Sentinel that FromName returns for a null input. Under Equals it matches only values
        /// whose id is NOTDEFINED and whose name is exactly "NOTDEFINED".
        /// </summary>
        public static readonly GamePackIDEx NOTDEFINED = new GamePackIDEx(GamePackID.NOTDEFINED, "NOTDEFINED", -1);

        private readonly GamePackID _value;
        private readonly String _name;
        private readonly Int32 _order;

        public GamePackIDEx(GamePackID value, String name, Int32 order = -1)
        {
            this._value = value;
            this._name = name?.Trim();
            this._order = order;
        }

        public GamePackIDEx(Int32 value, String name, Int32 order = -1)
        {
            // The Int32 passes through Int16 first, so GamePackID is handled as a 16-bit value
            // here, as in every other Int32 conversion in this struct.
            this._value = (GamePackID)(Int16)value;
            this._name = name?.Trim();
            this._order = order;
        }

        public GamePackIDEx(GamePackID value)
        {
            this._value = value;
            // Name and order come from the Pack lookups, not from the caller.
            this._name = Pack.GetPackName(value);
            this._order = Pack.GetReleaseOrder(value);
        }

        public GamePackIDEx(Int32 value)
            : this((GamePackID)(Int16)value)
        {
        }

        public GamePackID Value { get { return this._value; } }

        public String Name { get { return this._name; } }

        public Int32 Order { get { return this._order; } }


        public override String ToString()
        {
            return this._name ?? "";
        }

        public String ToLongString()
        {
            // Produces name:id:order, with the id as a signed 16-bit number. FromName splits this
            // same shape on colons.
            return this._name + ":" + (Int16)this._value + ":" + this._order;
        }

        public static GamePackIDEx FromName(String name)
        {
            var names = name?.Split(new[] { ':' });
            // Split always returns at least one element for a non-null input, so only a null name
            // falls through to NOTDEFINED.
            if (names != null && names.Length > 0)
            {
                var packName = names[0]?.Trim();
                var packId = GamePackID.NOTDEFINED;
                var packOrder = -1;
                // The id comes from the second part. With a single part, that part is taken as the
                // id only if it starts with a digit, so "12" parses as id 12 while "Foo" stays
                // purely a name.
                var panIdSelector = names.Length > 1 ? names[1] : names.Length == 1 && !String.IsNullOrEmpty(packName) && Char.IsDigit(packName[0]) ? packName : (String)null;
                var packIdStr = panIdSelector?.Trim();
                Int32 packIdVal;
                if (!String.IsNullOrEmpty(packIdStr) && Int32.TryParse(packIdStr, out packIdVal))
                {
                    packId = (GamePackID)(Int16)packIdVal;
                    if (packId != GamePackID.NOTDEFINED)
                    {
                        var defaultName = packId.ToString();
                        // If the enum has its own name for the id, that name replaces the given
                        // one. A non-negative id with no enum name formats as digits, so the given
                        // text is kept.
                        if (!Char.IsDigit(defaultName[0]) && packName != defaultName)
                        {
                            packName = defaultName;
                        }
                    }
                }

                Int32 packEpOrder;
                // The order comes from a parseable third part. Otherwise only the exact input
                // "Base", in any letter case, gets order 0, so "Base:1" keeps -1.
                if (names.Length > 2 && Int32.TryParse(names[2], out packEpOrder))
                {
                    packOrder = packEpOrder;
                }
                else if (name != null && name.Equals("Base", StringComparison.OrdinalIgnoreCase))
                {
                    packOrder = 0;
                }
                if (!String.IsNullOrEmpty(packName))
                {
                    // Names are stored uppercased, except BASE, which becomes "Base". The Pack
                    // lookup by name therefore receives that normalised form.
                    packName = packName.ToUpper();
                    if ("BASE" == packName)
                    {
                        packName = "Base";
                    }
                    if (GamePackID.NOTDEFINED == packId)
                    {
                        packId = Pack.GetPackID(packName);
                    }
                }
                return new GamePackIDEx(packId, packName, packOrder);
            }
            return NOTDEFINED;
        }

        public override Boolean Equals(Object obj)
        {
            if (obj is GamePackIDEx)
            {
                GamePackIDEx packIdEx = (GamePackIDEx)obj;
                return Equals(packIdEx);
            }
            return false;
        }

        public Boolean Equals(GamePackIDEx other)
        {
            // A defined id decides equality alone, ignoring name and order. Two NOTDEFINED values
            // must also share a name, so FromName("") (name "") differs from NOTDEFINED.
            if (this._value != GamePackID.NOTDEFINED)
            {
                return this._value == other._value;
            }
            return this._value == other._value && this._name == other._name;
        }

        public override Int32 GetHashCode()
        {
            // Mirrors Equals: the name is hashed only when the id is NOTDEFINED, with a null name
            // hashed as an empty string. Order never contributes.
            return unchecked(483585195 * -1521134295 + this._value.GetHashCode()) * -1521134295 + (this._value != GamePackID.NOTDEFINED ? 0 : (this._name ?? String.Empty).GetHashCode());
        }

        public static explicit operator GamePackIDEx(Int32 v)
        {
            return new GamePackIDEx((GamePackID)(Int16)v);
        }

        /// <summary>
        /// Drops name and order. Converting back rebuilds them through the Pack lookups rather than
        /// restoring them.
        /// </summary>
        public static implicit operator GamePackID(GamePackIDEx v)
        {
            return v._value;
        }

        public static explicit operator GamePackIDEx(GamePackID v)
        {
            return new GamePackIDEx(v);
        }

        public static explicit operator Int32(GamePackIDEx v)
        {
            // Widens the 16-bit id with sign extension, matching the Int16 narrowing in the
            // constructors.
            return (Int16)v._value;
        }

        public static Boolean operator ==(GamePackIDEx x, GamePackIDEx y)
        {
            return x.Equals(y);
        }

        public static Boolean operator !=(GamePackIDEx x, GamePackIDEx y)
        {
            return !x.Equals(y);
        }

        public static Boolean operator >=(GamePackIDEx x, GamePackIDEx y)
        {
            // Compares only the signed 16-bit id; name and Order play no part.
            return (Int16)x._value >= (Int16)y._value;
        }

        public static Boolean operator <=(GamePackIDEx x, GamePackIDEx y)
        {
            return (Int16)x._value <= (Int16)y._value;
        }

        public static Boolean operator >(GamePackIDEx x, GamePackIDEx y)
        {
            return (Int16)x._value > (Int16)y._value;
        }

        public static Boolean operator <(GamePackIDEx x, GamePackIDEx y)
        {
            return (Int16)x._value < (Int16)y._value;
        }
    }
}
