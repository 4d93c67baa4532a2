/*
 * Typed command that runs its action only when the entitlement check passes and otherwise calls
 * the failure callback instead. The typed and object-typed execute paths both apply this gate.
 */
using System;

namespace Nokia.Entertainment.Music.Client.Commands
{
    internal sealed partial class EntitlementCommand<T> : DelegateCommandBase
    {
        /// <summary>
        /// Uses a can-execute predicate that always returns true.
        /// </summary>
        public EntitlementCommand(Action<T> executeMethod, Func<bool> entitlement, Action entitlementFail)
            : this(executeMethod, entitlement, entitlementFail, o => true)
        {
        }

        public bool CanExecute(T parameter)
        {
            return base.CanExecute(parameter);
        }

        public void Execute(T parameter)
        {
            if (_entitlement())
            {
                // Calling base.Execute directly skips the override below, so the entitlement check
                // runs once on this path.
                base.Execute(parameter);
            }
            else
            {
                _entitlementFail();
            }
        }

        protected override void Execute(object parameter)
        {
            if (_entitlement())
            {
                base.Execute(parameter);
            }
            else
            {
                _entitlementFail();
            }
        }

        private Func<bool> _entitlement;
        private Action _entitlementFail;
    }
}
