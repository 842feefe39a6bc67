using System.Collections.Generic;

namespace DRASANEX.Sims4.Network.Sims
{
    /// <summary>
    /// The values rise in pipeline order, from Queued to Exited. A comparison like stage &gt;=
    /// Processing holds only while new stages keep that order.
    /// </summary>
    public enum IQ_PipelineStage
    {
        None = 0,

        // Pipeline === Awareness
        Queued = 1,               // Aware
        PreTransitioning = 2,     // Interacting
        Prepared = 3,             // Prepared

        // Pipeline === Execution
        Processing = 4,
        Staged = 5,
        Exited = 6,
    }

    // The values here are used in the UI and should not be changed
    public enum IQ_UI_State
    {
        // Used for Queue List, as well as QT_UI_State in flow
        Queued = 0,
        Transitioning = 1,
        Running = 2,
    }
}
