/*
 * Formats radio playback timeline lines from a UTC clock time, a play state and an optional caller
 * type name, and hands each line to WriteText. From the second call on, each line also gives the
 * milliseconds since the previous call and that call's state, read from two static fields shared
 * by every caller.
 */
using System;
using ZMedia;

namespace Nokia.Media.AudioAgent.Core.Debugging
{
    public static class RadioDebug
    {
        private const string MessageTemplate = "RADIO PLAYBACK TIMELINE: {0} {1} {2}";
        private const string MessageWithPreviousTimeTemplate = "RADIO PLAYBACK TIMELINE: {0} {1} {2} ({3} ms since {4})";

        /// <summary>
        /// Both fields are set together at the end of WriteLine, so once _previousState has a
        /// value, _previousTimeStamp does too, and GetTimeSincePrevious relies on this when it
        /// reads .Value.
        /// </summary>
        private static DebugPlayState? _previousState;
        private static DateTime? _previousTimeStamp;

        public static bool Enabled
        {
            get
            {
                return true;
            }
        }

        public static void WriteLine(DebugPlayState playState, Type type = null)
        {
            if (Enabled)
            {
                var classname = (type != null)
                    ? type.Name
                    : string.Empty;

                if (_previousState.HasValue)
                {
                    // For example, a call 250 ms after the last one gives "... (250 ms since
                    // <previous state>)". TotalMilliseconds is a double, so fractions such as
                    // 250.4 can appear.
                    var messageWithPreviousTime = string.Format(MessageWithPreviousTimeTemplate, GetTimeStamp(), playState, classname, GetTimeSincePrevious(), _previousState.Value);
                    WriteText(messageWithPreviousTime);
                }
                else
                {
                    var message = string.Format(MessageTemplate, GetTimeStamp(), playState, classname);
                    WriteText(message);
                }

                // These fields are updated only after the message is built, so the gap printed
                // runs from the previous call to this one.
                _previousState = playState;
                _previousTimeStamp = DateTime.UtcNow;
            }
        }

        public static void WriteText(string lineToWrite)
        {
        }

        private static string GetTimeSincePrevious()
        {
            return DateTime.UtcNow.Subtract(_previousTimeStamp.Value).TotalMilliseconds.ToString();
        }

        private static string GetTimeStamp()
        {
            return DateTime.UtcNow.ToString("HH:mm:ss.fff");
        }
    }
}
