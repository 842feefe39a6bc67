/*
 * Implements 32-bit FNV-1 as a HashAlgorithm. The state starts at the offset basis, and each byte
 * multiplies it by the prime and then XORs the byte in. The result is the state's four bytes in
 * machine byte order. The string overload lowercases the text and ASCII-encodes it before hashing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Sims4.Common.Hash
{
	public class FNV32 : HashAlgorithm
	{
		protected const uint Prime = 16777619u;
		protected const uint OffsetBasis = 2166136261u;
		protected uint hash;

		public FNV32() : base()
		{
			HashSizeValue = 32;
			Initialize();
		}

		override public void Initialize()
		{
			hash = OffsetBasis;
			HashValue = BitConverter.GetBytes(OffsetBasis);
		}
		
		override protected void HashCore(byte[] array, int ibStart, int cbSize)
		{
			for (int i = ibStart; i < ibStart + cbSize; i++)
			{
				hash = (hash * Prime) ^ array[i];
			}
			// Empty input leaves HashValue as the offset-basis bytes set by Initialize.
			if (cbSize > 0)
			{
				HashValue = BitConverter.GetBytes(hash);
			}
		}

		override protected byte[] HashFinal()
		{
			return HashValue;
		}

		public byte[] ComputeHash(string text)
		{
			return base.ComputeHash(Encoding.ASCII.GetBytes(text.ToLowerInvariant()));
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public new static FNV32 Create()
		{
			return new FNV32();
		}
	}
}
