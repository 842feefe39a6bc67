namespace Sims4.GameData.Resources
{
    /// <summary>
    /// A catalog product whose swatches are grouped into one catalog item by CatalogGroup.
    /// </summary>
    public interface ICTGrouping
    {
        ulong CatalogGroup { get; }
    }

    /// <summary>
    /// A catalog product that carries swatch colours.
    /// </summary>
    public interface ICTSwatch
    {
        SwatchColorSet SwatchColors { get; }
    }
}
