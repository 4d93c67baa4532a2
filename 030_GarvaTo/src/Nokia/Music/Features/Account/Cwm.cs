/*
 * Plain data holder for an enabled flag, an optional expiry time and a registered-device flag.
 */
using System;

namespace Nokia.Music.Features.Account
{
    public class Cwm
    {
        public bool Enabled { get; set; }

        public DateTime? Expires { get; set; }

        public bool IsRegisteredDevice { get; set; }
    }
}
