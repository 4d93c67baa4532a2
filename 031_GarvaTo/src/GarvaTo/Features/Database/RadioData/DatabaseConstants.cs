/*
 * Holds a single shared cap of 50 on station history size.
 */
using System;

namespace GarvaTo.Features.Database.RadioData
{
    class DatabaseConstants
    {
        public const Int32 MaxStationHistorySize = 50;
    }
}
