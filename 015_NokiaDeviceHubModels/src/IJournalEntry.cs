/*
 * Journal entry for the back stack, as returned by IRootFrame.RemoveBackEntry, exposing its source
 * URI.
 */
using System;

namespace Nokia.DeviceHub.Models
{
    public interface IJournalEntry
    {
        Uri Source { get; }
    }
}
