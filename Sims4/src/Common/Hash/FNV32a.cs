/*
 * Variant of the base FNV hash that XORs each byte in before multiplying by the prime (FNV-1a).
 * Initialization, finalization and the string overload come from the base.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Sims4.Common.Hash
{
	public class FNV32a : FNV32
	{
		public FNV32a() : base()
		{
		}

		override protected void HashCore(byte[] array, int ibStart, int cbSize)
		{
			for (int i = ibStart; i < ibStart + cbSize; i++)
			{
				hash = (hash ^ array[i]) * Prime;
			}
			if (cbSize > 0)
			{
				HashValue = BitConverter.GetBytes(hash);
			}
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public new static FNV32a Create()
		{
			return new FNV32a();
		}
	}
}
