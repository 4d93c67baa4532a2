/*
 * Availability states for devices and capabilities. Declaration order matters: Device.UpdateStatus
 * takes the Max of capability statuses, so a member declared later outranks an earlier one, e.g.
 * Connected beats Available, and inserting members shifts that ranking.
 */
namespace Nokia.DeviceHub.Models
{
    public enum AvailabilityStatusType
    {
        None,
        NotAvailable,
        CouldNotConnect,
        Connecting,
        Available,
        Connected,
        Paired,
        Unavailable,
        Present,
        NotPresent,
        Stable,
        PairedNotAvailable,
        Online,
        Disconnected,
        Degraded,
        stateListening,
        Undefined,
        Unable,
        Transferable,
        PENDING_OUTGOING_PAIR,
        PENDING_INCOMING_PAIR,
        NotRegistered,
        NotInUse,
        NotDiscovered,
        NotDefined,
        NOT_AVAILABLE,
        Initial,
        InUse,
        Encounterd,
        D2DAttending,
        ChargingFull,
        Charging,
        AVAILABLE_PAIRED
    }
}
