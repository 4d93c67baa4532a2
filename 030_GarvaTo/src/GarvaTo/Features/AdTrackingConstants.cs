/*
 * Ad-tracking advertiser id and conversion key as compile-time string constants.
 */
namespace GarvaTo.Features
{
    public static class AdTrackingConstants
    {
        public const string MatAdvertiserId = "YOUR_MAT_ADVERTISER_ID";
        public const string MatConversionKey = "YOUR_MAT_CONVERSION_KEY";
    }
}
