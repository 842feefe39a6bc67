/*
 * Wraps CryptoStream to add a leaveOpen choice. On dispose in write mode with leaveOpen set, the
 * final block is flushed without closing the wrapped stream. Otherwise the base close runs only in
 * write mode without leaveOpen. In read mode the wrapped stream is never closed by this wrapper.
 */
using System.IO;
using System.Security.Cryptography;

namespace Sims4.UserData
{
    internal class CryptoStreamEx : CryptoStream
    {
        private CryptoStreamMode _transformMode;
        private bool _leaveOpen;

        public CryptoStreamEx(Stream stream, ICryptoTransform transform, CryptoStreamMode mode)
            : this(stream, transform, mode, false)
        {
        }

        public CryptoStreamEx(Stream stream, ICryptoTransform transform, CryptoStreamMode mode, bool leaveOpen)
            : base(stream, transform, mode)
        {
            _transformMode = mode;
            _leaveOpen = leaveOpen;
        }

        /// <summary>
        /// Passing false to base.Dispose skips the base flush and the closing of the wrapped
        /// stream, which is why the final block is flushed by hand first when leaveOpen is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && _transformMode == CryptoStreamMode.Write && !this.HasFlushedFinalBlock && _leaveOpen)
                {
                    this.FlushFinalBlock();
                }
            }
            finally
            {
                base.Dispose((_leaveOpen || _transformMode == CryptoStreamMode.Read) ? false : disposing);
            }
        }
    }
}
