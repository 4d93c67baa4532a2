/*
 * Writes log messages tagged with a component and extra arguments, and records exceptions with
 * extra key-value details.
 */
using System;
using System.Collections.Generic;

namespace Nokia.Music.Private.Settings
{
    public interface IClientLogger
    {
        void WriteLog(string component, string message, params object[] args);
        void WriteException(Exception ex, params KeyValuePair<string, string>[] otherInfoItems);
    }
}
