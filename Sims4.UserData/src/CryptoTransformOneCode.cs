/*
 * XORs data with a repeating key, for use as a CryptoStream transform. The block size equals the
 * key length, so CryptoStream hands TransformBlock whole multiples of the key. XOR is its own
 * inverse, so the same transform both encodes and decodes. Bytes reaching TransformFinalBlock,
 * fewer than one key length, are copied without XOR.
 */
namespace Sims4.UserData
{
    using System;
    using System.Security.Cryptography;

    internal class CryptoTransformOneCode : ICryptoTransform, IDisposable
    {
        private byte[] code;
        /// <summary>
        /// Stays 0 when the key is null, which makes both block sizes 0.
        /// </summary>
        private int codeSize;

        public CryptoTransformOneCode(byte[] code)
        {
            this.code = code;
            if (code != null)
            {
                this.codeSize = code.Length;
            }
        }

        public bool CanReuseTransform
        {
            get
            {
                return true;
            }
        }

        public bool CanTransformMultipleBlocks
        {
            get
            {
                return true;
            }
        }

        public int InputBlockSize
        {
            get
            {
                return this.codeSize;
            }
        }

        public int OutputBlockSize
        {
            get
            {
                return this.codeSize;
            }
        }

        /// <summary>
        /// Walks the input one key length at a time and XORs each byte with the key byte at the
        /// same position in the block. With a 4-byte key and inputCount 8, bytes 0 and 4 use
        /// code[0] and bytes 3 and 7 use code[3], and 8 is returned. The inner loop does not check
        /// inputCount, so inputCount must be a multiple of codeSize.
        /// </summary>
        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            int result = 0;
            while (result < inputCount)
            {
                int c = 0;
                while (c < codeSize)
                {
                    outputBuffer[outputOffset + result] = (byte)(inputBuffer[inputOffset + result] ^ code[c]);
                    c++;
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a new array of inputCount bytes taken from inputBuffer as they are, with no key
        /// applied.
        /// </summary>
        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
        {
            byte[] array = new byte[inputCount];
            Array.Copy(inputBuffer, array, inputCount);
            return array;
        }

        /// <summary>
        /// Drops the key reference. codeSize keeps its old value.
        /// </summary>
        public void Dispose()
        {
            if (this.code != null)
            {
                this.code = null;
            }
        }
    }
}
