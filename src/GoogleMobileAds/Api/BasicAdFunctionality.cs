namespace GoogleMobileAds.Api
{
    /// <summary>
    /// AdPosition represents the screen position placement of a banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The constant representing top default position.
        /// </summary>
        Top,

        /// <summary>
        /// The constant representing bottom default position.
        /// </summary>
        Bottom,

        /// <summary>
        /// The constant representing top-left position.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The constant representing top-right position.
        /// </summary>
        TopRight,

        /// <summary>
        /// The constant representing bottom-left position.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The constant representing bottom-right position.
        /// </summary>
        BottomRight
    }

    /// <summary>
    /// Gender represents the declaration of the user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The constant representing unknown.
        /// </summary>
        Unknown,
        
        /// <summary>
        /// The constant representing male.
        /// </summary>
        Male,

        /// <summary>
        /// The constant representing female.
        /// </summary>
        Female
    }
}
