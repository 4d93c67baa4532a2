using System;

namespace Nokia.Entertainment.Music.Client.Commands
{
    /// <summary>
    /// Constructor of <see cref="EntitlementDelegateCommand"/> taking a can-execute predicate: the
    /// action runs only while the entitlement check passes, else the failure action runs.
    /// </summary>
    internal sealed partial class EntitlementDelegateCommand
    {
        public EntitlementDelegateCommand(Action executeMethod, Func<bool> entitlement, Action entitlementFail, Func<bool> canExecuteMethod)
            : base(o => executeMethod(), o => canExecuteMethod())
        {
            if (entitlement == null)
            {
                throw new ArgumentNullException("entitlement");
            }

            _entitlement = entitlement;
            _entitlementFail = entitlementFail ?? (() => { });
        }
    }
}
