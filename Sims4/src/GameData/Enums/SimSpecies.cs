using System;

namespace Sims4.GameData.Enums
{
    /// <summary>
    /// Enumeration for the species values for Sims
    /// </summary>
    public enum SimSpecies
    {
        None = 0, // Use for creatures that are not sims
        Human = 1,
        /// <summary>
        /// Dog and LargeDog share 2, so reading value 2 back may give either name.
        /// </summary>
        [Obsolete]
        Dog = 2,
        LargeDog = 2,
        Cat = 3,
        SmallDog = 4,
        Rodent = 5,
    }
    /// <summary>
    /// Enumeration for the sim specie type, these extend simspecies to provide more details.
    /// </summary>
    public enum SpecieType
    {
        Unknown = 0,
        Human = 1,
        Dog = 2,
        Cat = 3,
    }
}
