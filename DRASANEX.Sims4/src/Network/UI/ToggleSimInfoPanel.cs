/*
 * Toggles a sim info panel, selecting one of eight panel kinds (0 to 7) and whether the panel
 * stays open.
 */
using ProtoBuffer;
using ProtoBuffer.Serialization;

namespace DRASANEX.Sims4.Network.UI {
public class ToggleSimInfoPanel : ProtoMessageBase<ToggleSimInfoPanel> {

    public enum SimInfoPanelType {

        MotivePanel = 0,

        SkillPanel = 1,

        RelationshipPanel = 2,

        CareerPanel = 3,

        InventoryPanel = 4,

        AspirationPanel = 5,

        SummaryPanel = 6,

        ClubPanel = 7,

    }

    /// <summary>
    /// Sets StayOpen to true because DefaultValue(true) alone would leave a new bool at false.
    /// </summary>
    public ToggleSimInfoPanel() {
        StayOpen = true;
    }

    [ProtoMember(1, ValueTypes.ENUM)]
    [System.ComponentModel.DefaultValue(0)]
    public SimInfoPanelType PanelType { get; set; }

    [ProtoMember(2, ValueTypes.BOOL)]
    [System.ComponentModel.DefaultValue(true)]
    public bool StayOpen { get; set; }

}
}
