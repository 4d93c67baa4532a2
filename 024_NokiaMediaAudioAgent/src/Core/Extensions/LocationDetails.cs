using System;
using System.Runtime.CompilerServices;
using Nokia.Music.Types;

// In the namespace every part of the app sits in (Nokia.Media.*), so each file that builds or reads a user
// event's location sees these members whatever it imports.
namespace Nokia.Media
{
    /// <summary>
    /// The fix details a user event's location carries on the phone besides its coordinates (altitude, course,
    /// speed, accuracies, time of the fix), kept with the location object for as long as it lives; the music
    /// client's Location holds the coordinates only.
    /// </summary>
    public static class LocationDetails
    {
        private static readonly ConditionalWeakTable<Location, Details> Store = new ConditionalWeakTable<Location, Details>();

        extension(Location location)
        {
            public double? Altitude
            {
                get { return Of(location).Altitude; }
                set { Of(location).Altitude = value; }
            }

            public double? Course
            {
                get { return Of(location).Course; }
                set { Of(location).Course = value; }
            }

            public double? Speed
            {
                get { return Of(location).Speed; }
                set { Of(location).Speed = value; }
            }

            public int? HorizontalAccuracy
            {
                get { return Of(location).HorizontalAccuracy; }
                set { Of(location).HorizontalAccuracy = value; }
            }

            public int? VerticalAccuracy
            {
                get { return Of(location).VerticalAccuracy; }
                set { Of(location).VerticalAccuracy = value; }
            }

            public DateTime? Timestamp
            {
                get { return Of(location).Timestamp; }
                set { Of(location).Timestamp = value; }
            }
        }

        private static Details Of(Location location)
        {
            return Store.GetValue(location, l => new Details());
        }

        private sealed class Details
        {
            public double? Altitude;
            public double? Course;
            public double? Speed;
            public int? HorizontalAccuracy;
            public int? VerticalAccuracy;
            public DateTime? Timestamp;
        }
    }
}
