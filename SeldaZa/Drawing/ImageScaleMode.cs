namespace SeldaZa.Drawing
{
    public enum ImageScaleMode
    {
        /// <summary>Scaled keeping its proportions so that it fills the target on one side, up or down.</summary>
        ProportionalStretch = 0,
        Fit = ProportionalStretch,
        /// <summary>Like Fit, but only ever made smaller.</summary>
        FitInside = 1,
    }
}
