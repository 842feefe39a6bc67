
/*
 * Message kind codes: exchange messages use 10000, social messages 20000.
 */
namespace DRASANEX.Sims4.Network.Consts {
    public enum RestApiMessages {
        ExchangeMessage = 10000,
        SocialMessage = 20000,
    }
}
