using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.DebugVisualization
{
    /// <summary>
    /// One text entry of DebugViz. Its fields are not mapped: they are kept in UninterpretedFields and written back unchanged.
    /// </summary>
    public class DebugViz_Text : ProtoMessageBase<DebugViz_Text>
    {
    }
}
