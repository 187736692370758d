/*
 * Screen anchor positions for ads, with explicit integer values from 0 to 6.
 */
namespace GoogleMobileAds.Api
{
    // Represents an ad states
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    };
}
