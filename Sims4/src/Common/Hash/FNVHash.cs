/*
 * Implements the 64-bit FNV hash as HashAlgorithm subclasses in two orderings: FNV-1 (multiply,
 * then xor) and FNV-1a (xor, then multiply). A string entry point lowercases and ASCII-encodes the
 * text before hashing. FNVConverter calls ComputeHash(text) on a hasher and reads a UInt32 or
 * UInt64 from the start of the returned bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.CompilerServices;

namespace Sims4.Common.Hash
{
    public class FNV64 : HashAlgorithm
    {
        protected const ulong Prime = 1099511628211;
        protected const ulong OffsetBasis = 14695981039346656037;
        /// <summary>
        /// Running state, shared with FNV64a. Initialize resets it to OffsetBasis.
        /// </summary>
        protected ulong hash = OffsetBasis;

        public FNV64()
        {
            HashSizeValue = 64;
            Initialize();
        }

        public override void Initialize()
        {
            hash = OffsetBasis;
            // Also seeds HashValue, so hashing zero bytes returns the offset basis bytes, because
            // HashCore refreshes HashValue only when it receives data.
            HashValue = BitConverter.GetBytes(OffsetBasis);
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (int i = ibStart; i < ibStart + cbSize; i++)
            {
                // Multiplication binds tighter than xor, so each byte is folded in after the
                // multiply, which is the FNV-1 order.
                hash = hash * Prime ^ array[i];
            }

            if (cbSize > 0)
            {
                HashValue = BitConverter.GetBytes(hash);
            }
        }

        protected override byte[] HashFinal()
        {
            return HashValue;
        }

        public byte[] ComputeHash(string text)
        {
            // Case folding makes "Foo" and "foo" hash alike. ASCII encoding turns any non-ASCII
            // character into '?', and a null text throws at ToLowerInvariant before any hashing.
            return base.ComputeHash(Encoding.ASCII.GetBytes(text.ToLowerInvariant()));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static new FNV64 Create()
        {
            return new FNV64();
        }
    }

    public class FNV64a : FNV64
    {
        public FNV64a()
        {
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (int i = ibStart; i < ibStart + cbSize; i++)
            {
                // FNV-1a order: xor the byte in first, then multiply.
                hash = (hash ^ array[i]) * Prime;
            }

            if (cbSize > 0)
            {
                HashValue = BitConverter.GetBytes(hash);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static new FNV64a Create()
        {
            return new FNV64a();
        }
    }

    public static class FNVConverter
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UInt32 ToUInt32(this FNV32 fnvHash, string text)
        {
            return BitConverter.ToUInt32(fnvHash.ComputeHash(text), 0);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UInt32 ToUInt32(this FNV32a fnvHash, string text)
        {
            return BitConverter.ToUInt32(fnvHash.ComputeHash(text), 0);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UInt64 ToUInt64(this FNV64 fnvHash, string text)
        {
            // BitConverter reads the bytes back in the same machine byte order GetBytes wrote
            // them, so the result is the raw running hash value.
            return BitConverter.ToUInt64(fnvHash.ComputeHash(text), 0);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UInt64 ToUInt64(this FNV64a fnvHash, string text)
        {
            return BitConverter.ToUInt64(fnvHash.ComputeHash(text), 0);
        }
    }
}
