// Stand-in for java.util.TimeZone (the host's local time zone).
namespace Java.Util
{
    public class TimeZone : Java.Lang.Object
    {
        private TimeZone(string id)
        {
            ID = id;
        }

        public static TimeZone Default
        {
            get { return new TimeZone(System.TimeZoneInfo.Local.Id); }
        }

        public string ID { get; private set; }
    }
}
