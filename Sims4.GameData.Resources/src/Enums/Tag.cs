namespace Sims4.GameData.Enums
{
    /// <summary>
    /// A catalog tag value (the game's tuning tag ids); paired with a TagCategory.
    /// </summary>
    public enum Tag : uint
    {
        INVALID = 0,
    }
}
