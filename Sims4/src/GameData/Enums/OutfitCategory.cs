namespace Sims4.GameData.Enums
{
    /// <summary>
    /// Enumeration of the different outfit categories available.
    /// </summary>
    
    public enum OutfitCategory
    {
        /// <summary>
        /// Negative, so it never clashes with a stored category index.
        /// </summary>
        CurrentOutfit   = -1,
        Everyday        = 0,    // DO NOT CHANGE THIS VALUE
        Formal          = 1,    // DO NOT CHANGE THIS VALUE
        Athletic        = 2,    // DO NOT CHANGE THIS VALUE
        /// <summary>
        /// Stored values, like the first three; renumbering would change what saved numbers map to.
        /// </summary>
        Sleep           = 3,
        Party           = 4,
        Bathing         = 5,
        Career          = 6,
        Situation       = 7,
        Special         = 8,
        Swimsuit        = 9,
        HotWeather      = 10,
        ColdWeather     = 11
        , Reserved        = 12
    }
}
