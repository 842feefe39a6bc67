/*
 * Turns text into a ResourceKey and accepts three layouts: type-group-instance,
 * type.group!instance and group!instance.type. A '-' picks the dash form. Otherwise '!' selects a
 * dotted form, depending on whether the '.' comes before or after it. Parse returns null when no
 * layout fits, while TryParse also checks every number.
 */
using System;
using System.Runtime.CompilerServices;

namespace DRASANEX.Sims4.Network.ResourceKeys
{
	internal static class ResourceKeyParser
	{
		public static ResourceKey Parse(string s)
		{
			int pos;
			// Any '-' commits to the dash form; if that fails, the '!' forms are not tried and
			// null is returned. For example, 1-2-3 gives Type 1, Group 2, Instance 3.
			int nextPos = s.IndexOf('-');
			if (nextPos != -1)
			{
				if(IntegerParsers.TryParseUInt32(s, out uint type, 0, nextPos))
				{
					pos = nextPos + 1;
					nextPos = s.IndexOf('-', pos);
					if (nextPos != -1)
					{
						return new ResourceKey(type, IntegerParsers.ParseUInt32(s, pos, nextPos - pos), IntegerParsers.ParseUInt64(s, nextPos + 1));
					}
				}
			}
			else if ((nextPos = s.IndexOf('!')) != -1)
			{
				// Searches for '.' only before the '!', so 1.2!3 gives Type 1, Group 2, Instance
				// 3; without one there, a '.' after the '!' means group!instance.type.
				pos = s.IndexOf('.', 0, nextPos);
				if (pos != -1)
				{
					return new ResourceKey(IntegerParsers.ParseUInt32(s, 0, pos), IntegerParsers.ParseUInt32(s, pos + 1, nextPos - (pos + 1)), IntegerParsers.ParseUInt64(s, nextPos + 1));
				}

				pos = nextPos;
				if ((nextPos = s.IndexOf('.', pos + 1)) != -1)
				{
					return new ResourceKey(IntegerParsers.ParseUInt32(s, nextPos + 1), IntegerParsers.ParseUInt32(s, 0, pos), IntegerParsers.ParseUInt64(s, pos + 1, nextPos - (pos + 1)));
				}
			}
			return null;
		}

		public static bool TryParse(string s, out ResourceKey result)
		{
			// A null string falls through to a null result and false instead of reaching IndexOf.
			if (s != null)
			{
				int pos;
				int nextPos = s.IndexOf('-');
				if (nextPos != -1)
				{
					if (IntegerParsers.TryParseUInt32(s, out uint type, 0, nextPos))
					{
						pos = nextPos + 1;
						nextPos = s.IndexOf('-', pos);
						if (nextPos != -1 && IntegerParsers.TryParseUInt32(s, out uint group, pos, nextPos - pos) && IntegerParsers.TryParseUInt64(s, out ulong instance, nextPos + 1))
						{
							result = new ResourceKey(type, group, instance);
							return true;
						}
					}
				}
				else if ((nextPos = s.IndexOf('!')) != -1)
				{
					pos = s.IndexOf('.', 0, nextPos);
					if (pos != -1)
					{
						if (IntegerParsers.TryParseUInt32(s, out uint group, 0, pos) && IntegerParsers.TryParseUInt32(s, out uint type, pos + 1, nextPos - (pos + 1)) && IntegerParsers.TryParseUInt64(s, out ulong instance, nextPos + 1))
						{
							// The variables named group and type are passed in that order, so the
							// first segment still becomes Type, as in Parse.
							result = new ResourceKey(group, type, instance);
							return true;
						}
					}
					else
					{
						pos = nextPos;
						if ((nextPos = s.IndexOf('.', pos + 1)) != -1)
						{
							if (IntegerParsers.TryParseUInt32(s, out uint group, 0, pos) && IntegerParsers.TryParseUInt64(s, out ulong instance, pos + 1, nextPos - (pos + 1)) && IntegerParsers.TryParseUInt32(s, out uint type, nextPos + 1))
							{
								result = new ResourceKey(type, group, instance);
								return true;
							}
						}
					}
				}
			}
			result = null;
			return false;
		}
	}
}
