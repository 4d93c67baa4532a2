using System;

namespace Nokia.Entertainment.Music.Client.Commands
{
    /// <summary>
    /// Constructor of <see cref="EntitlementCommand{T}"/> taking a can-execute predicate: the
    /// action runs only while the entitlement check passes, else the failure action runs.
    /// </summary>
    internal sealed partial class EntitlementCommand<T>
    {
        public EntitlementCommand(Action<T> executeMethod, Func<bool> entitlement, Action entitlementFail, Func<T, bool> canExecuteMethod)
            : base(o => executeMethod(o is T ? (T)o : default(T)), o => canExecuteMethod(o is T ? (T)o : default(T)))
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
