/*
 * Implements IDateTime by reading DateTime.Now and DateTime.UtcNow on each access, so every read
 * returns a fresh value.
 */
using Nokia.DeviceHub.Common;
using System;

namespace Nokia.DeviceHub.Models.Implementation
{
    public class DHDateTime : IDateTime
    {
        public DateTime Now
        {
            get
            {
                return DateTime.Now;
            }
        }

        public DateTime UtcNow
        {
            get
            {
                return DateTime.UtcNow;
            }
        }
    }
}
