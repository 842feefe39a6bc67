namespace Sims4.GameData.Resources
{
    /// <summary>
    /// The swatch colours of a catalog item: a byte count followed by that many ARGB values.
    /// </summary>
    public struct SwatchColorSet
    {
        public byte usedColorCount;
        public uint[] rawData;
    }
}
