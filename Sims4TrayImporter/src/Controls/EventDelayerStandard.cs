namespace Sims4TrayImporter.Controls
{
    using System;
    using System.Timers;
    using System.Threading;
    using System.ComponentModel;
    using System.Windows.Forms;

    class EventDelayer : IDisposable
    {
        private bool active;
        private bool hasAction;

        private System.Timers.Timer delayTimer;
        public bool IsActive { get { return active; } }

        /// <summary>
        /// Each call stops the pending timer, so a new call replaces the earlier action. A null
        /// action only cancels. A zero delay runs the action at once on the calling thread. A
        /// negative delay makes the Timer constructor throw.
        /// </summary>
        public void DelayEvent(int delay, MethodInvoker action, ISynchronizeInvoke synchronizingObject = null)
        {
            if (this.delayTimer != null)
            {
                this.delayTimer.Stop();
            }
            if (action == null)
            {
                return;
            }
            if (delay == 0)
            {
                active = false;
                action();
                return;
            }

            hasAction = true;
            // Without a synchronizing object, the action is posted back to the caller's context
            // (the UI thread for a control), or runs on a thread-pool thread when there is none.
            SynchronizationContext context = synchronizingObject == null ? SynchronizationContext.Current : null;
            this.delayTimer = new System.Timers.Timer(delay);
            // Fires once.
            this.delayTimer.AutoReset = false;
            this.delayTimer.SynchronizingObject = synchronizingObject;
            this.delayTimer.Elapsed += new ElapsedEventHandler((o, e) =>
            {
                System.Timers.Timer t = o as System.Timers.Timer;
                // With AutoReset off the timer clears Enabled before raising Elapsed, so a stopped
                // or replaced timer is told apart by the field and the active flag.
                if (t == this.delayTimer && active)
                {
                    active = false;
                    if (context != null)
                        context.Post(_ => action(), null);
                    else
                        action();
                    // The timer disposes itself once the action has run.
                    t.Dispose();
                }
            });
            active = true;
            this.delayTimer.Enabled = true;
        }

        public void Stop()
        {
            active = false;
            if (this.delayTimer != null)
            {
                this.delayTimer.Stop();
            }
        }

        public void Dispose()
        {
            active = false;
            this.hasAction = false;
            if (this.delayTimer != null)
            {
                this.delayTimer.Stop();
                this.delayTimer.Dispose();
                this.delayTimer = null;
            }
            GC.SuppressFinalize(this);
        }
    }
}
