/*
 * Folds the 32-bit FNV-1 state of the base class into 24 bits by XOR-ing its top byte into its low
 * 24 bits, and returns the result as four bytes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Sims4.Common.Hash
{
	public class FNV24 : FNV32
	{
		public FNV24() : base()
		{
		}

		override protected byte[] HashFinal()
		{
			return BitConverter.GetBytes((hash >> 24) ^ (hash & 0xFFFFFF));
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public new static FNV24 Create()
		{
			return new FNV24();
		}
	}
}
