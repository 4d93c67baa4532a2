/*
 * Tracks which callers have work in progress and exposes one application-wide busy flag. Start
 * adds a non-null context once, End removes it, and IsIndeterminate stays true while any context
 * remains. IndeterminateChanged is raised only when the flag actually changes.
 */
using System;
using System.Collections.Generic;
using Nokia.Utilities;
using Nokia.Utilities.Logging;

namespace Nokia.Media.MusicClient.Models.ApplicationProgress
{
    public sealed class ApplicationScopeProgressIndicator : IApplicationScopeProgressIndicator
    {
        private readonly IList<object> _thingsInProgress = new List<object>();
        private bool _isIndeterminate;

        public event BooleanDelegate IndeterminateChanged;

        public bool IsIndeterminate
        {
            get { return _isIndeterminate; }
            private set
            {
                // Repeated Start calls while busy keep the value true, so subscribers see one
                // event per idle-to-busy or busy-to-idle switch.
                if (value != _isIndeterminate)
                {
                    _isIndeterminate = value;
                    if (IndeterminateChanged != null)
                    {
                        IndeterminateChanged(_isIndeterminate);
                    }
                }
            }
        }
        
        public void End(object context)
        {
            // Ending a context that was never started removes nothing and just recomputes the
            // flag.
            _thingsInProgress.Remove(context);            
            IsIndeterminate = _thingsInProgress.Count != 0;
        }

        public bool IsInProgress(object context)
        {
            return _thingsInProgress.Contains(context);
        }

        public void Start(object context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // A duplicate is ignored, so a single End clears it; contexts are matched by Equals.
            if (IsInProgress(context))
            {
                Logger.Warning(this, "Start called but context {0} is already in progress", context.GetType().FullName);
                return;
            }

            _thingsInProgress.Add(context);
            IsIndeterminate = true;
        }
    }
}
