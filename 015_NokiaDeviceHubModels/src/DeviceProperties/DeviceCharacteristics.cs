/*
 * Bit flags for device traits that combine with bitwise OR; each member has its own bit, though
 * HeartRateMonitor's sits out of declaration order.
 */
using System;

namespace Nokia.DeviceHub.Models.DeviceProperties
{
    [Flags]
    public enum DeviceCharacteristics
    {
        LowEnergy = 1,
        ImmediateAlert = 2,
        LinkLoss = 4,
        TxPower = 8,
        HasName = 16,
        HasFitBitGuid = 32,
        HasHipKeyGuid = 64,
        HeartRateMonitor = 8192,
        HasLeGeneralDiscoverableFlag = 128,
        TypeEnvSensor = 256
    }
}
