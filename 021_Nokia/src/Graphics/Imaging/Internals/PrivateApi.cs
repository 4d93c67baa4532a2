/*
 * Obtains an internal diagnostics COM interface once, by probing a 1x1 transparent image source
 * and reading the interface from the report properties. InternalDiagnostics stays null until the
 * shared task from CreateAsync completes, so callers await it first.
 */
using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI;

namespace Nokia.Graphics.Imaging.Internals
{
    internal class PrivateApi
    {
        private const string IID_IInternalDiagnostics = "09A82207-D4F8-46BF-952A-AEEAC385AA49";

        public static IInternalDiagnostics InternalDiagnostics { get; private set; }

        public static Task CreateAsync()
        {
            return InitializationTask.Value;
        }

        /// <summary>
        /// Lazy runs this lambda once, and a failure stays in the cached task for every later
        /// caller.
        /// </summary>
        private static readonly Lazy<Task> InitializationTask = new Lazy<Task>(async () =>
        {
            ColorImageSource source = new ColorImageSource(new Size(1.0, 1.0), Color.FromArgb(0, 0, 0, 0));
            DiagnosticsReport.BeginProbe(source);
            var diags = await DiagnosticsReport.EndProbeAsync(source).AsTask().ConfigureAwait(false);

            diags.Properties[IID_IInternalDiagnostics] = null; // Access property by requesting interface GUID.
            InternalDiagnostics = (IInternalDiagnostics)diags.Properties[IID_IInternalDiagnostics];
        });
    }
}
