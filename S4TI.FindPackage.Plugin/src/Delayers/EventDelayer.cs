using System;
using System.Windows.Forms;

namespace FindPackage.Delayers
{
	/// <summary>
	/// Debounces repeated triggers so only the last call's action runs, after its delay.
	/// </summary>
	class EventDelayer : IDisposable
	{
		Timer delayTimer = null;
		public void DelayEvent( int delay, Action action )
		{
			//delays an event if it gets triggered multiple times really fast, so there is only one calculation at the end
			if ( delayTimer != null ) delayTimer.Stop();

			delayTimer = new Timer() { Interval = delay };
			delayTimer.Tick += ( o, e ) =>
			{
				Timer senderTimer = o as Timer;
				// Enabled guards against a Tick arriving after Stop, so the action runs at most
				// once per timer.
				if ( senderTimer.Enabled )
				{
					senderTimer.Stop();

					action.Invoke();

					// Disposes the timer that fired, while the field may still point at it.
					senderTimer.Dispose();
				}
			};
			delayTimer.Start();
		}

		public void Stop()
		{
			delayTimer?.Stop();
		}

		/// <summary>
		/// Stops a running timer on any path, but disposes it only when called from Dispose().
		/// </summary>
		protected virtual void Dispose( bool disposing )
		{
			if ( delayTimer?.Enabled == true )
			{ delayTimer.Stop(); }

			if ( disposing )
			{
				if ( delayTimer != null )
				{
					delayTimer.Dispose();
					delayTimer = null;
				}
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			Dispose( disposing: true );
			GC.SuppressFinalize( this );
		}
	}
}
