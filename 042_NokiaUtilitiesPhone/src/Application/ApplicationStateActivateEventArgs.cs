namespace Nokia.Utilities.Phone.Application
{
    using System;

    /// <summary>
    /// Data of an activation: whether the application had been tombstoned (its memory state lost) while away.
    /// </summary>
    public class ApplicationStateActivateEventArgs : EventArgs
    {
        public ApplicationStateActivateEventArgs(bool wasTombstoned)
        {
            this.WasTombstoned = wasTombstoned;
        }

        public bool WasTombstoned { get; private set; }
    }
}
