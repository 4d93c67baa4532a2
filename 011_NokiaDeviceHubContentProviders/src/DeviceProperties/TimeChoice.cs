/*
 * Describes a time setting of a Property: its id, format type, default time and before and after
 * order values.
 */
namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class TimeChoice
    {
        public int TimeChoiceId { get; set; }

        public string TimeFormatType { get; set; }

        public string DefaultTime { get; set; }

        public string TimeOrderBefore { get; set; }

        public string TimeOrderAfter { get; set; }
    }
}
