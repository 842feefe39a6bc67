namespace Sims4TrayImporter.Drawing
{
    /// <summary>
    /// Specifies how the image is positioned within supplied bounds.
    /// The center StretchImageControl.
    /// </summary>
    public enum ImageCenterDirection
    {
        /// <summary>
        /// Both centers on both axes; Horizontal or Vertical centers on one axis only.
        /// </summary>
        Both = 0,
        Horizontal,   // W
        Vertical      // H
    }

    /// <summary>
    /// Specifies how the image is positioned within supplied bounds.
    /// The center StretchImageControl.
    /// </summary>
    public enum ImageStretchDirection
    {
        Both = 0,
        /// <summary>
        /// DownOnly only shrinks the image and UpOnly only enlarges it.
        /// </summary>
        DownOnly,   // W
        UpOnly      // H
    }

    public enum ImageStretchMode
    {
        /// <summary>
        /// Fill stretches without keeping the aspect ratio; Uniform fits inside the bounds, and
        /// UniformToFill covers them, cropping the overflow.
        /// </summary>
        Fill = 0,
        None,
        Uniform,
        UniformToFill
    }
}
