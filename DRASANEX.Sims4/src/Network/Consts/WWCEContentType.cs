
/*
 * Content kind codes from 0 to 4: household, blueprint, comment, bio and room.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum WWCEContentType
    {
        Household = 0,
        Blueprint = 1,
        Comment = 2,
        Bio = 3,
        Room = 4,
    }
}
