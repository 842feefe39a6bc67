/*
 * Enums for a progress display: the bar state, which field needs updating, the overall progress
 * state and the current task.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Sims4TrayImporter.ProgressTest
{
    /// <summary>
    /// Numbering starts at 1, so a default ProgressBarState of 0 matches no member.
    /// </summary>
    internal enum ProgressBarState
    {
        Normal = 0x1,
        Error = 0x2,
        Paused = 0x3
    }

    /// <summary>
    /// Members hold the consecutive values 0 to 6, not single bits, and CurrentTask is 0, so it
    /// cannot be tested with a bitwise AND.
    /// </summary>
    [Flags]
    [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32", Justification = "The Windows API requires this")]
    internal enum ProgressShouldUpdateFlags // UpdateTaskbar()
    {
        CurrentTask = 0x0,                  // UpdateText()
        Minimum = 0x1,
        Maximum = 0x2,
        Value = 0x3,                        // also includes MarqueeAnimationSpeed
        CurrentItemName = 0x4,              // UpdateText()
        TotalSizeRemaining = 0x5,           // UpdateText()
        HasErrors = 0x6
    }

    /// <summary>
    /// Each state has its own bit, so paired states such as Cancelling (0x10) and Cancelled (0x20)
    /// can be set and tested separately.
    /// </summary>
    [Flags]
    [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32", Justification = "The Windows API requires this")]
    public enum ProgressStates
    {
        None = 0x0,
        Processing = 0x1,
        Preparing = 0x2,
        Completing = 0x4,
        Completed = 0x8,
        Cancelling = 0x10,
        Cancelled = 0x20,
        Pausing = 0x40,
        Paused = 0x80,
        Errors = 0x100,
    }

    public enum ProgressTask
    {
        Processing,
        Preparing
    }
}
