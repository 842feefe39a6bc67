/*
 * Names the group values used in resource keys. Several names are aliases for one value; for
 * example, SimTrait and Data_Trait are both 0x005FDD0C.
 */
namespace Sims4.GameData.Component.Keys
{
    public enum ResourceGroupName : uint
    {
        Data_AspirationCategory = 0x0050DB3B,
        Data_AspirationTrack = 0x0020FC6D,
        Data_Trait = 0x005FDD0C,
        Data_Tutorial = 0x004A2443,
        SimTrait = 0x005FDD0C,
        SimAspiration = 0x0020FC6D,
        SimWearable = 0x004A2443,
        Data_ZoneModifier = 0x001D87A5,
        Data_ZoneModifierDisplayInfo = 0x00BF1ADB,
        LotTrait = 0x001D87A5,
        LotTraitDisplayInfo = 0x00BF1ADB
    }
}
