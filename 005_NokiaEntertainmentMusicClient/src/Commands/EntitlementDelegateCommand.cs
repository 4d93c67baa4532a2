/*
 * Parameterless command that runs its action only when the entitlement check passes and otherwise
 * calls the failure callback instead.
 */
using System;

namespace Nokia.Entertainment.Music.Client.Commands
{
    internal sealed partial class EntitlementDelegateCommand : DelegateCommandBase
    {
        /// <summary>
        /// Uses a can-execute predicate that always returns true.
        /// </summary>
        public EntitlementDelegateCommand(Action executeMethod, Func<bool> entitlement, Action entitlementFail)
            : this(executeMethod, entitlement, entitlementFail, () => true)
        {
        }

        public void Execute()
        {
            if (_entitlement())
            {
                Execute(null);
            }
            else
            {
                _entitlementFail();
            }
        }

        /// <summary>
        /// Applies the same entitlement gate to calls that arrive through the object-typed path.
        /// </summary>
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

        /// <summary>
        /// Asks the can-execute predicate with a null parameter, so callers need not pass one.
        /// </summary>
        public bool CanExecute()
        {
            return CanExecute(null);
        }

        private Func<bool> _entitlement;
        private Action _entitlementFail;
    }
}
