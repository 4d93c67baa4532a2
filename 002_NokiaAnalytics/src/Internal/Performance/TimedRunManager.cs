/*
 * Exposes static members that take recording flags and thread ids; ThreadIds and GetThreadRuns
 * return null for every input, and the recording and auto-record methods have no effect.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Phone.Info;
using Microsoft.Phone.Shell;

#pragma warning disable 618
namespace Nokia.Analytics.Internal.Performance
{
    public class TimedRunManager
    {

        static TimedRunManager()
        {
        }

        public static IEnumerable<int> ThreadIds
        {
            get
            {
                return null;
            }
        }

        public static IDictionary<string, TimedRun> GetThreadRuns(int threadId)
        {
            IDictionary<string, TimedRun> result = null;

            return result;
        }

        public static void RecordData(RecordingType recording, bool flushContent)
        {
        }

        public static void ConfigureAutoRecord(RecordingType recording, int secondsInterval)
        {
        }

        public static void StopAutoRecord()
        {
        }

        #region Flags

        /// <summary>
        /// Values sit on separate bits (1, 0x10, 0x100), so DebuggerOutput | XmlFile gives 0x101;
        /// without [Flags], ToString prints such combinations as a number.
        /// </summary>
        public enum RecordingType
        {
            DebuggerOutput = 1,
            PlainTextFile = 0x10,
            XmlFile = 0x100
        };

        #endregion
    }
}
#pragma warning restore 618
