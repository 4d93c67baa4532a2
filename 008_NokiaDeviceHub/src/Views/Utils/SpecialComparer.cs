/*
 * Compares strings by tracing both values and returning zero, so every pair counts as equal.
 */
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Models;
using System;

namespace Nokia.DeviceHub.Views.Utils
{
    public class SpecialComparer : System.Collections.Generic.IComparer<string>
    {
        public int Compare(string d1, string d2)
        {
            Tracer.Trace("String 1 " + d1 + " String 2 " + d2);
            return 0;
        }
    }
}
