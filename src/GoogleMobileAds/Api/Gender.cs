namespace GoogleMobileAds.Api
{
    /// <summary>Indicates a desired gender.</summary>
    public enum Gender
    {
        /// <summary>
        /// Explicit values keep each member's number fixed even if members are reordered.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
