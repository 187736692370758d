namespace GoogleMobileAds.Api
{
    /**
   * Gender is used to specify the gender for the audience of an ad.
   */
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0 and is the default when no gender is set.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    };
}
