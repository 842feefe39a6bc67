namespace Sims4TrayImporter.Helpers
{
    /// <summary>
    /// Background image size types
    /// </summary>
    internal enum BGImageSize
    {
        /// <summary>
        /// Index 0 to 2 stand for square sizes that grow by 100 px.
        /// </summary>
        Small = 0,      // (100 x 100 px)
        Medium,         // (200 x 200 px)
        Large,          // (300 x 300 px)
    }
}
