/*
 * Base for streams that forward to another stream, holding it with a flag that decides whether
 * disposal closes it; disposal always drops the reference.
 */
using System.IO;

namespace Sims4.GameData.IO
{
	public abstract class BaseWrapperStream : Stream
	{
		internal Stream m_WrappedStream;
		internal bool m_LeaveOpen;

		protected Stream WrappedStream => m_WrappedStream;

		public BaseWrapperStream(Stream wrappedStream, bool leaveOpen = true)
		{
			m_WrappedStream = wrappedStream;
			m_LeaveOpen = leaveOpen;
		}

		protected sealed override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && !m_LeaveOpen)
				{
					m_WrappedStream?.Close();
				}
			}
			finally
			{
				m_WrappedStream = null;
			}
		}
	}
}
