namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad position enum.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top of screen, horizontally centered.
        /// </summary>
        Top,

        /// <summary>
        /// Bottom of screen, horizontally centered.
        /// </summary>
        Bottom,

        /// <summary>
        /// Top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Bottom right of the screen.
        /// </summary>
        BottomRight,
    }
}
