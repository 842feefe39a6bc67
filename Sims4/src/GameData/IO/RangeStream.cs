/*
 * Exposes a window of size bytes starting at offset in a seekable parent stream as a stream of its
 * own, with positions relative to the window start. m_Position keeps the absolute parent position
 * this view believes it is at, and reads move the parent back to it first, so several windows can
 * share one parent. Seeks clamp into the window and reads stop at its end; writes are allowed only
 * when built writable and never go past the window.
 */
using System;
using System.IO;

namespace Sims4.GameData.IO
{
	public class RangeStream : BaseWrapperStream
	{
		private const string error_base_nonSeekable = "Non seekable stream is not supported.";
		private const string error_stream_tooSmall = "The partial stream is too small.";
		private const string error_cant_setLength = "Cannot set length on partial stream.";

		private long m_Offset;
		private long m_Size;
		/// <summary>
		/// Absolute position in the parent, not relative to the window.
		/// </summary>
		private long m_Position;

		private bool m_Writable;

		public override bool CanRead => m_WrappedStream.CanRead;

		public override bool CanSeek => m_WrappedStream.CanSeek;

		public override bool CanWrite => m_Writable && m_WrappedStream.CanWrite;

		public override long Length => m_Size;

		public override long Position
		{
			// Example: offset 100 and m_Position 150 give 50.
			get => m_Position - m_Offset;
			set
			{
				// Only the upper end is clamped: setting 500 on a window at 100 of size 200 lands
				// at parent 300, Position 200.
				value += m_Offset;
				if (value > m_Offset + m_Size) value = m_Offset + m_Size;
				m_WrappedStream.Position = value;
				m_Position = value;
			}
		}

		public override bool CanTimeout => m_WrappedStream.CanTimeout;

		public override int ReadTimeout
		{
			get => m_WrappedStream.ReadTimeout;
			set => m_WrappedStream.ReadTimeout = value;
		}

		public override int WriteTimeout
		{
			get => m_WrappedStream.WriteTimeout;
			set => m_WrappedStream.WriteTimeout = value;
		}

		/// <summary>
		/// Read-only and leaves the parent open on disposal.
		/// </summary>
		public RangeStream(Stream parentStream, long offset, long size) : this(parentStream, offset, size, false, true)
		{ }

		public RangeStream(Stream parentStream, long offset, long size, bool writable, bool leaveOpen) : base(parentStream, leaveOpen)
		{
			if (parentStream == null) throw new ArgumentNullException(nameof(parentStream));

			m_Offset = offset;
			m_Size = size;
			m_Writable = writable;

			// Moves the parent to the window start at construction.
			if (m_WrappedStream.CanSeek)
			{
				m_WrappedStream.Position = offset;
				m_Position = offset;
			}
			else throw new NotSupportedException(error_base_nonSeekable);
		}

		/// <summary>
		/// Every origin becomes an absolute Begin seek on the parent clamped to the window. With
		/// offset 100, size 200 and m_Position 250, Current +80 is cut to +50, giving parent 300
		/// and a return of 200; End -10 gives 290 and returns 190.
		/// </summary>
		public override long Seek(long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Begin:
					offset += m_Offset;
					if (offset > m_Offset + m_Size) offset = m_Offset + m_Size;
					if (offset < m_Offset) offset = m_Offset;
					break;

				case SeekOrigin.Current:
					if (m_Position + offset > m_Offset + m_Size)
						offset = m_Offset + m_Size - m_Position;
					if (m_Position + offset < m_Offset)
						offset = m_Offset - m_Position;
					offset += m_Position;
					origin = SeekOrigin.Begin;
					break;

				case SeekOrigin.End:
					offset += m_Offset + m_Size;
					if (offset > m_Offset + m_Size) offset = m_Offset + m_Size;
					if (offset < m_Offset) offset = m_Offset;
					origin = SeekOrigin.Begin;
					break;
			}

			m_Position = m_WrappedStream.Seek(offset, origin);
			return m_Position - m_Offset;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (count == 0) return 0;

			// The parent may have been moved by another view or by its owner, so its position is
			// restored before reading.
			if (m_Position != m_WrappedStream.Position)
				m_WrappedStream.Position = m_Position;

			if (m_Position >= m_Offset + m_Size) return 0;

			// Example: window 100 to 300, position 290 and count 50 is cut to 10.
			if (m_Position + count > m_Offset + m_Size)
			{
				count = (int)(m_Offset + m_Size - m_Position);
				if (count == 0) return 0;
			}

			int numRead = m_WrappedStream.Read(buffer, offset, count);
			m_Position += numRead;

			return numRead;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (m_Writable == false)
				throw new NotSupportedException("Stream is readonly.");

			// Unlike Read, this adopts the parent's current position rather than restoring its
			// own.
			if (m_Position != m_WrappedStream.Position)
				m_Position = m_WrappedStream.Position;

			// An overrun throws before anything is written, so the window never grows.
			if (m_Position + count > m_Offset + m_Size)
				throw new NotSupportedException(error_stream_tooSmall);

			m_WrappedStream.Write(buffer, offset, count);
			m_Position += count;
		}

		/// <summary>
		/// Clamps count the same way as Read; the position advances in EndRead by the bytes
		/// actually read.
		/// </summary>
		public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
		{
			if (m_Position >= m_Offset + m_Size)
			{
				count = 0;
			}
			else if (m_Position + count > m_Offset + m_Size)
			{
				count = (int)(m_Offset + m_Size - m_Position);
			}

			return m_WrappedStream.BeginRead(buffer, offset, count, callback, state);
		}

		public override int EndRead(IAsyncResult asyncResult)
		{
			int numRead = m_WrappedStream.EndRead(asyncResult);
			m_Position += numRead;
			return numRead;
		}

		public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
		{
			if (m_Writable == false)
				throw new NotSupportedException("Stream is readonly.");

			if (m_Position + count > m_Offset + m_Size)
				throw new NotSupportedException(error_stream_tooSmall);

			return m_WrappedStream.BeginWrite(buffer, offset, count, callback, state);
		}

		/// <summary>
		/// Takes the parent position after the write as its own.
		/// </summary>
		public override void EndWrite(IAsyncResult asyncResult)
		{
			m_WrappedStream.EndWrite(asyncResult);
			m_Position = m_WrappedStream.Position;
		}

		public override void Flush()
		{
			if (m_Writable == false)
				throw new NotSupportedException("Stream is readonly.");
			m_WrappedStream.Flush();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException(error_cant_setLength);
		}
	}
}
