/*
 * Parses 8- to 64-bit integers from a string, either as decimal or as hex with a 0x, &h or #
 * prefix, optionally from an offset and limited by a character count. Every public Parse and
 * TryParse overload calls one of four core methods with intSize, the most characters to read,
 * which is twice the byte width of the target type. The core returns a uint or ulong, which the
 * overload casts down. Hex digits are decoded through hex_table, while decimal text goes to
 * int.Parse or long.Parse, so Parse overloads let format errors throw and TryParse overloads
 * report them as false.
 */
using System.Runtime.CompilerServices;

namespace System
{
    public static class IntegerParsers
    {
        /// <summary>
        /// Indexed by character code minus '0'. Entries of -1 fill the gaps between the digit
        /// ranges, and indexes below 0 or past the end are rejected by the bounds checks in the
        /// loops, so a lookup succeeds only for 0-9, A-F and a-f.
        /// </summary>
        static readonly sbyte[] hex_table = new sbyte[] {
            //   0,  1,  2,  3,  4,  5,  6,  7,  8,  9
           0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09,
            -1, -1, -1, -1, -1, -1, -1,
            // A,  B,  C,  D,  E,  F
           0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            -1, -1, -1, -1, -1, -1, -1, -1,
            // a,  b,  c,  d,  e,  f
           0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F
        };

        #region Const functions
        /// <summary>
        /// Recognizes a hex prefix at startIndex and, on a match, moves startIndex past it through
        /// the ref parameter so the caller reads the digits right after it. It only checks when
        /// more than two characters remain from startIndex. So "#FF" counts as hex and startIndex
        /// becomes 1, while "#F" and "0x" do not and go to the decimal path.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        static bool IsHex(string s, ref int startIndex)
        {
            if ((startIndex + 2) < s.Length)
            {
                if ((s[startIndex] == '0' && (s[startIndex + 1] == 'x' || s[startIndex + 1] == 'X')) ||
                    (s[startIndex] == '&' && (s[startIndex + 1] == 'h' || s[startIndex + 1] == 'H')))
                {
                    startIndex += 2;
                    return true;
                }
                else if (s[startIndex] == '#')
                {
                    startIndex++;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Core of every Parse overload. It reads at most intSize characters, and fewer if count is
        /// smaller. It returns 0 when startIndex is at or past the end, or when a hex run is asked
        /// for no digits.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        static uint ParseInt32Core(string s, int startIndex, int count, int intSize)
        {
            if (startIndex < s.Length)
            {
                // len starts as the smaller of intSize and count. count is not measured from
                // startIndex, so overloads without count pass s.Length and rely on the clipping to
                // s.Length - startIndex further down.
                int len = (intSize < count ? intSize : count);

                if (IsHex(s, ref startIndex))
                {
                    len = Math.Min(len, s.Length - startIndex);
                    // With the cap at intSize clipped to the characters left, a hex string shorter
                    // than the cap reads only the digits it has. For example, "0x1" read as Int32
                    // reads its 1 digit.
                    if (len > 0 && ((startIndex + len) <= s.Length))
                    {
                        uint result = 0;

                        for (int i = 0; i < len; i++)
                        {
                            // Subtracting 0x30, the code of '0', turns the character into a table
                            // index. Characters below '0' give a negative index and are rejected
                            // before the lookup.
                            var c = (s[startIndex + i] - 0x30);
                            // Stops at the first non-hex character and keeps the digits read so
                            // far: "0x1G" gives 1, and "0xG1" gives 0.
                            if (c < 0 || c >= hex_table.Length || hex_table[c] == -1) break;
                            // Each digit shifts in 4 bits. With at most intSize digits, the value
                            // never exceeds the target width: as UInt8, "0xFF" gives 255, and
                            // "0x1FF" reads only "1F", giving 31.
                            result = (result << 4) | (uint)hex_table[c];
                        }

                        return result;
                    }
                }
                else
                {
                    // The decimal path is capped by the same intSize characters, so as UInt8 "255"
                    // reads only "25", and as Int32 "123456789" reads "12345678". A count of 0
                    // passes an empty string, which int.Parse rejects with a FormatException. A
                    // negative result becomes a large uint here, and the caller's cast to int
                    // restores it.
                    return (uint)int.Parse(s.Substring(startIndex, Math.Min(len, s.Length - startIndex)));
                }
            }

            return 0;
        }

        /// <summary>
        /// Same steps as ParseInt32Core, but it accumulates a ulong and uses long.Parse. An intSize
        /// of 16 lets a full 16-digit hex value fill all 64 bits: "0xFFFFFFFFFFFFFFFF" gives
        /// ulong.MaxValue, which the cast in ParseInt64 turns into -1 in an unchecked context.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        static ulong ParseInt64Core(string s, int startIndex, int count, int intSize)
        {
            if (startIndex < s.Length)
            {
                int len = (intSize < count ? intSize : count);

                if (IsHex(s, ref startIndex))
                {
                    len = Math.Min(len, s.Length - startIndex);
                    if (len > 0 && ((startIndex + len) <= s.Length))
                    {
                        ulong result = 0;

                        for (int i = 0; i < len; i++)
                        {
                            var c = (s[startIndex + i] - 0x30);
                            if (c < 0 || c >= hex_table.Length || hex_table[c] == -1) break;
                            result = (result << 4) | (ulong)hex_table[c];
                        }

                        return result;
                    }
                }
                else
                {
                    // A leading minus sign counts toward the 16-character cap: "-123" parses to
                    // -123, but the sign uses one of the characters.
                    return (ulong)long.Parse(s.Substring(startIndex, Math.Min(len, s.Length - startIndex)));
                }
            }

            return 0;
        }

        /// <summary>
        /// Mirrors ParseInt32Core and reads hex digits the same way, but on the decimal path it
        /// reports bad text as false instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        static bool TryParseInt32Core(string s, out uint result, int startIndex, int count, int intSize)
        {
            if (startIndex < s.Length)
            {
                int len = (intSize < count ? intSize : count);
                
                if (IsHex(s, ref startIndex))
                {
                    len = Math.Min(len, s.Length - startIndex);
                    if (len > 0 && ((startIndex + len) <= s.Length))
                    {
                        uint value = 0;

                        for (int i = 0; i < len; i++)
                        {
                            var c = (s[startIndex + i] - 0x30);
                            if (c < 0 || c >= hex_table.Length || hex_table[c] == -1) break;
                            value = (value << 4) | (uint)hex_table[c];
                        }

                        result = value;
                        return true;
                    }
                }
                else
                {
                    int value;
                    
                    // int.TryParse returns false for text such as "ab", or for the empty substring
                    // left by a count of 0, instead of throwing.
                    if (int.TryParse(s.Substring(startIndex, Math.Min(len, s.Length - startIndex)), out value))
                    {
                        // Negative decimal values wrap into the uint. TryParseInt32 casts back so
                        // "-1" comes out as -1, while TryParseUInt32 passes 4294967295 through
                        // unchanged.
                        result = (uint)value;
                        return true;
                    }
                }
            }

            // Also reached when the hex run is asked for no digits, so the out value is always
            // assigned before returning.
            result = 0;
            return false;
        }

        /// <summary>
        /// Same flow as TryParseInt32Core, but it accumulates a ulong and uses long.TryParse.
        /// result is assigned on every path before returning.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        static bool TryParseInt64Core(string s, out ulong result, int startIndex, int count, int intSize)
        {
            if (startIndex < s.Length)
            {
                int len = (intSize < count ? intSize : count);
                
                if (IsHex(s, ref startIndex))
                {
                    len = Math.Min(len, s.Length - startIndex);
                    if (len > 0 && ((startIndex + len) <= s.Length))
                    {
                        ulong value = 0;

                        for (int i = 0; i < len; i++)
                        {
                            var c = (s[startIndex + i] - 0x30);
                            if (c < 0 || c >= hex_table.Length || hex_table[c] == -1) break;
                            value = (value << 4) | (ulong)hex_table[c];
                        }

                        result = value;
                        return true;
                    }
                }
                else
                {
                    long value;
                    
                    if (long.TryParse(s.Substring(startIndex, Math.Min(len, s.Length - startIndex)), out value))
                    {
                        result = (ulong)value;
                        return true;
                    }
                }
            }

            result = 0;
            return false;
        }
        #endregion

        #region Parse
        /// <summary>
        /// Reads at most 2 characters, so hex input covers exactly one byte. The uint result is
        /// truncated to sbyte, so "0x80" gives -128.
        /// </summary>
        public static sbyte ParseInt8(string s)
        {
            return (sbyte)ParseInt32Core(s, 0, s.Length, 2);
        }

        /// <summary>
        /// Passes s.Length as count. Because len is clipped to the characters left after
        /// startIndex, this reads up to 2 characters starting at startIndex.
        /// </summary>
        public static sbyte ParseInt8(string s, int startIndex)
        {
            return (sbyte)ParseInt32Core(s, startIndex, s.Length, 2);
        }

        /// <summary>
        /// count can only lower the 2-character cap; larger values have no effect.
        /// </summary>
        public static sbyte ParseInt8(string s, int startIndex, int count)
        {
            return (sbyte)ParseInt32Core(s, startIndex, count, 2);
        }


        /// <summary>
        /// Same core call as ParseInt8, but cast to byte. Decimal "-1" is read whole and wraps to
        /// 255.
        /// </summary>
        public static byte ParseUInt8(string s)
        {
            return (byte)ParseInt32Core(s, 0, s.Length, 2);
        }

        public static byte ParseUInt8(string s, int startIndex)
        {
            return (byte)ParseInt32Core(s, startIndex, s.Length, 2);
        }

        public static byte ParseUInt8(string s, int startIndex, int count)
        {
            return (byte)ParseInt32Core(s, startIndex, count, 2);
        }


        /// <summary>
        /// Caps input at 4 characters, which 4 hex digits fill as 16 bits. So "0xFFFF" gives -1
        /// here and 65535 through ParseUInt16.
        /// </summary>
        public static short ParseInt16(string s)
        {
            return (short)ParseInt32Core(s, 0, s.Length, 4);
        }

        public static short ParseInt16(string s, int startIndex)
        {
            return (short)ParseInt32Core(s, startIndex, s.Length, 4);
        }

        public static short ParseInt16(string s, int startIndex, int count)
        {
            return (short)ParseInt32Core(s, startIndex, count, 4);
        }


        public static ushort ParseUInt16(string s)
        {
            return (ushort)ParseInt32Core(s, 0, s.Length, 4);
        }

        public static ushort ParseUInt16(string s, int startIndex)
        {
            return (ushort)ParseInt32Core(s, startIndex, s.Length, 4);
        }

        public static ushort ParseUInt16(string s, int startIndex, int count)
        {
            return (ushort)ParseInt32Core(s, startIndex, count, 4);
        }


        /// <summary>
        /// Caps input at 8 characters. "0xFFFFFFFF" gives -1 here and 4294967295 from ParseUInt32.
        /// </summary>
        public static int ParseInt32(string s)
        {
            return (int)ParseInt32Core(s, 0, s.Length, 8);
        }

        public static int ParseInt32(string s, int startIndex)
        {
            return (int)ParseInt32Core(s, startIndex, s.Length, 8);
        }

        public static int ParseInt32(string s, int startIndex, int count)
        {
            return (int)ParseInt32Core(s, startIndex, count, 8);
        }


        /// <summary>
        /// Returns the core's uint directly, so no narrowing cast is applied.
        /// </summary>
        public static uint ParseUInt32(string s)
        {
            return ParseInt32Core(s, 0, s.Length, 8);
        }

        public static uint ParseUInt32(string s, int startIndex)
        {
            return ParseInt32Core(s, startIndex, s.Length, 8);
        }

        public static uint ParseUInt32(string s, int startIndex, int count)
        {
            return ParseInt32Core(s, startIndex, count, 8);
        }


        /// <summary>
        /// Caps input at 16 characters and casts the ulong core result to long.
        /// </summary>
        public static long ParseInt64(string s)
        {
            return (long)ParseInt64Core(s, 0, s.Length, 16);
        }

        public static long ParseInt64(string s, int startIndex)
        {
            return (long)ParseInt64Core(s, startIndex, s.Length, 16);
        }

        public static long ParseInt64(string s, int startIndex, int count)
        {
            return (long)ParseInt64Core(s, startIndex, count, 16);
        }


        public static ulong ParseUInt64(string s)
        {
            return (ulong)ParseInt64Core(s, 0, s.Length, 16);
        }

        public static ulong ParseUInt64(string s, int startIndex)
        {
            return ParseInt64Core(s, startIndex, s.Length, 16);
        }

        public static ulong ParseUInt64(string s, int startIndex, int count)
        {
            return ParseInt64Core(s, startIndex, count, 16);
        }
        #endregion


        #region TryParse
        /// <summary>
        /// result is assigned even on failure, as the truncated core value, which is 0 whenever the
        /// core reports false.
        /// </summary>
        public static bool TryParseInt8(string s, out sbyte result)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, 0, s.Length, 2);
            result = (sbyte)value;
            return success;
        }

        public static bool TryParseInt8(string s, out sbyte result, int startIndex)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, startIndex, s.Length, 2);
            result = (sbyte)value;
            return success;
        }

        public static bool TryParseInt8(string s, out sbyte result, int startIndex, int count)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, startIndex, count, 2);
            result = (sbyte)value;
            return success;
        }


        /// <summary>
        /// Same as TryParseInt8, but truncates to byte. "0x1FF" succeeds with 31 because only two
        /// digits are read.
        /// </summary>
        public static bool TryParseUInt8(string s, out byte result)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, 0, s.Length, 2);
            result = (byte)value;
            return success;
        }

        public static bool TryParseUInt8(string s, out byte result, int startIndex)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, startIndex, s.Length, 2);
            result = (byte)value;
            return success;
        }

        public static bool TryParseUInt8(string s, out byte result, int startIndex, int count)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, startIndex, count, 2);
            result = (byte)value;
            return success;
        }


        /// <summary>
        /// Caps input at 4 characters. A decimal value such as "-5" wraps through the uint and the
        /// short cast restores -5.
        /// </summary>
        public static bool TryParseInt16(string s, out short result)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, 0, s.Length, 4);
            result = (short)value;
            return success;
        }

        public static bool TryParseInt16(string s, out short result, int startIndex)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, startIndex, s.Length, 4);
            result = (short)value;
            return success;
        }

        public static bool TryParseInt16(string s, out short result, int startIndex, int count)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, startIndex, count, 4);
            result = (short)value;
            return success;
        }


        public static bool TryParseUInt16(string s, out ushort result)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, 0, s.Length, 4);
            result = (ushort)value;
            return success;
        }

        public static bool TryParseUInt16(string s, out ushort result, int startIndex)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, startIndex, s.Length, 4);
            result = (ushort)value;
            return success;
        }

        public static bool TryParseUInt16(string s, out ushort result, int startIndex, int count)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, startIndex, count, 4);
            result = (ushort)value;
            return success;
        }


        /// <summary>
        /// Casts the core's uint back to int, so hex "0x80000000" gives int.MinValue and decimal
        /// negatives come back unchanged.
        /// </summary>
        public static bool TryParseInt32(string s, out int result)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, 0, s.Length, 8);
            result = (int)value;
            return success;
        }

        public static bool TryParseInt32(string s, out int result, int startIndex)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, startIndex, s.Length, 8);
            result = (int)value;
            return success;
        }

        public static bool TryParseInt32(string s, out int result, int startIndex, int count)
        {
            uint value;
            bool success = TryParseInt32Core(s, out value, startIndex, count, 8);
            result = (int)value;
            return success;
        }


        /// <summary>
        /// Hands the out parameter straight to the core, which assigns it on every path.
        /// </summary>
        public static bool TryParseUInt32(string s, out uint result)
        {
            return TryParseInt32Core(s, out result, 0, s.Length, 8);
        }

        public static bool TryParseUInt32(string s, out uint result, int startIndex)
        {
            return TryParseInt32Core(s, out result, startIndex, s.Length, 8);
        }

        public static bool TryParseUInt32(string s, out uint result, int startIndex, int count)
        {
            return TryParseInt32Core(s, out result, startIndex, count, 8);
        }


        /// <summary>
        /// Caps input at 16 characters and casts the ulong back to long, so a failed parse still
        /// leaves result at 0.
        /// </summary>
        public static bool TryParseInt64(string s, out long result)
        {
            ulong value;
            bool success = TryParseInt64Core(s, out value, 0, s.Length, 16);
            result = (long)value;
            return success;
        }

        public static bool TryParseInt64(string s, out long result, int startIndex)
        {
            ulong value;
            bool success = TryParseInt64Core(s, out value, startIndex, s.Length, 16);
            result = (long)value;
            return success;
        }

        public static bool TryParseInt64(string s, out long result, int startIndex, int count)
        {
            ulong value;
            bool success = TryParseInt64Core(s, out value, startIndex, count, 16);
            result = (long)value;
            return success;
        }


        /// <summary>
        /// Hands the out parameter straight to the 64-bit core without a cast.
        /// </summary>
        public static bool TryParseUInt64(string s, out ulong result)
        {
            return TryParseInt64Core(s, out result, 0, s.Length, 16);
        }

        public static bool TryParseUInt64(string s, out ulong result, int startIndex)
        {
            return TryParseInt64Core(s, out result, startIndex, s.Length, 16);
        }

        public static bool TryParseUInt64(string s, out ulong result, int startIndex, int count)
        {
            return TryParseInt64Core(s, out result, startIndex, count, 16);
        }
        #endregion
    }
}
