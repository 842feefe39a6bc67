
/*
 * Each player identifier kind holds its own bit, from 1 to 16, though the enum has no Flags
 * attribute.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum ePlayerIdentificationType
    {
        NucleusId               = 1,
        PlatformPersonaId       = 2,
        PlatformPersonaName     = 4,
        FirstPartyPlayerId      = 8,
        OriginPersonaName       = 16,
    }
}
