using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum used when setting a bannerview's position.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top is first, so it is the default AdPosition value.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }
}
