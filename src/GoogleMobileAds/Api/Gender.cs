namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Demographic gender
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is the default Gender value.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
