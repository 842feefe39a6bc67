/*
 * Names the awareness channels that the animation messages configure or send values for.
 */
namespace DRASANEX.Sims4.Network.Animation
{
    public enum AwarenessChannelName
    {
        Proximity = 0,
        AudioVolume = 1,
        /// <summary>
        /// Gameplay channels start at 1000 and count up by one, so GameplayNine is 1009.
        /// </summary>
        GameplayZero = 1000,
        GameplayOne,
        GameplayTwo,
        GameplayThree,
        GameplayFour,
        GameplayFive,
        GameplaySix,
        GameplaySeven,
        GameplayEight,
        GameplayNine,
    }
}
