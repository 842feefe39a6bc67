
/*
 * Book category display modes: 0 is the default, 1 to 4 are witch spell and potion categories.
 */
namespace DRASANEX.Sims4.Network.UI
{
    public enum BookCategoryDisplayType
    {
        Default = 0,
        WitchPracticalSpell = 1,
        WitchMischiefSpell = 2,
        WitchUntamedSpell = 3,
        WitchPotion = 4,
    }
}
