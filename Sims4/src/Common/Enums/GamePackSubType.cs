namespace Sims4.Common.Enums
{
    public enum GamePackSubType
    {
        Normal = 0,
        Kit,

        /// <summary>
        /// -1 marks an unknown subtype, distinct from every real one.
        /// </summary>
        Unknown = -1 //Must be last
    };
}
