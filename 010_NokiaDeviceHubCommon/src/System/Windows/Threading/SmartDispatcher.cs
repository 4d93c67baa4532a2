/*
 * Keeps one static Dispatcher shared by every instance and runs actions on its thread. BeginInvoke
 * calls the action at once when already on that thread or inside a design tool. Otherwise it
 * queues the action. The dispatcher is either given through Initialize or found on first use from
 * the application's root visual. That lookup must happen on a UI thread, or it throws
 * InvalidOperationException.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Nokia.DeviceHub.Common;

namespace System.Windows.Threading
{
    public class SmartDispatcher : ISmartDispatcher
    {
        private static Dispatcher instance;
        private static bool? designer;

        /// <summary>
        /// Resolves the dispatcher only if none is set, so calling this again keeps the existing
        /// one.
        /// </summary>
        public static void Initialize()
        {
            if (instance == null)
            {
                RequireInstance();
            }
        }

        /// <summary>
        /// Replaces any previously stored dispatcher. The designer flag is computed only once and
        /// then cached.
        /// </summary>
        public static void Initialize(Dispatcher dispatcher)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            instance = dispatcher;

            if (!designer.HasValue)
            {
                designer = DesignerProperties.IsInDesignTool;
            }
        }

        public bool CheckAccess()
        {
            if (instance == null)
            {
                RequireInstance();
            }

            return instance.CheckAccess();
        }

        public void BeginInvoke(Action a)
        {
            if (instance == null)
            {
                RequireInstance();
            }

            if (instance.CheckAccess() || (designer ?? false))
            {
                a();
            }
            else
            {
                instance.BeginInvoke(a);
            }
        }

        private static void RequireInstance()
        {
            if (!designer.HasValue)
            {
                designer = DesignerProperties.IsInDesignTool;
            }

            // In a design tool the lookup is skipped and instance is left as it was.
            if (designer ?? false)
            {
                return;
            }

            try
            {
                instance = Application.Current.RootVisual.Dispatcher;
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("The first time SmartDispatcher is used must be from a user interface thread. Consider having the application call Initialize, with or without an instance.", e);
            }

            if (instance == null)
            {
                throw new InvalidOperationException("Unable to find a suitable Dispatcher instance.");
            }
        }
    }
}
