using System;
using System.Drawing;
using System.Windows.Forms;
using SeldaZa.Windows.Forms;

namespace SeldaZa.UI
{
    /// <summary>The colour state of a progress bar (the PBST_* values of Windows).</summary>
    public enum ProgressBarState
    {
        Normal = 1,
        Error = 2,
        Paused = 3,
    }

    public static class ProgressBarExtensions
    {
        /// <summary>
        /// Adds native window style bits (PBS_*) to the bar; 0 re-applies the current style.
        /// Windows only.
        /// </summary>
        public static void AddStyle(this ProgressBar progressBar, int style)
        {
            if (NativeMethods.IsWindows && progressBar.IsHandleCreated)
            {
                int current = NativeMethods.GetWindowLong(progressBar.Handle, NativeMethods.GWL_STYLE);
                NativeMethods.SetWindowLong(progressBar.Handle, NativeMethods.GWL_STYLE, current | style);
            }
        }

        /// <summary>
        /// Shows the bar as normal (green), error (red) or paused (yellow). Outside Windows the
        /// bar's colour is set instead.
        /// </summary>
        public static void SetState(this ProgressBar progressBar, ProgressBarState state)
        {
            if (NativeMethods.IsWindows)
            {
                if (progressBar.IsHandleCreated)
                {
                    NativeMethods.SendMessage(progressBar.Handle, NativeMethods.PBM_SETSTATE, (IntPtr)(int)state, IntPtr.Zero);
                }
                return;
            }
            switch (state)
            {
                case ProgressBarState.Error:
                    progressBar.ForeColor = Color.Firebrick;
                    break;
                case ProgressBarState.Paused:
                    progressBar.ForeColor = Color.Goldenrod;
                    break;
                default:
                    progressBar.ResetForeColor();
                    break;
            }
        }
    }
}
