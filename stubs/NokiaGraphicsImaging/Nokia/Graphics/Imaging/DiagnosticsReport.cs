// Stand-in for Nokia.Graphics.Imaging.DiagnosticsReport (imaging SDK): what the SDK tells about an image source it
// probed (the stand-in tells the source's image size; native diagnostics interfaces it has none of).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Nokia.Graphics.Imaging
{
    public sealed class DiagnosticsReport
    {
        private static readonly ConditionalWeakTable<IImageProvider, object> Probing = new ConditionalWeakTable<IImageProvider, object>();

        private DiagnosticsReport()
        {
            Properties = new Dictionary<string, object>();
        }

        public IDictionary<string, object> Properties { get; private set; }

        public static void BeginProbe(IImageProvider imageProvider)
        {
            Probing.AddOrUpdate(imageProvider, new object());
        }

        public static IAsyncOperation<DiagnosticsReport> EndProbeAsync(IImageProvider imageProvider)
        {
            return ProbeAsync(imageProvider).AsAsyncOperation();
        }

        private static async Task<DiagnosticsReport> ProbeAsync(IImageProvider imageProvider)
        {
            object probe;
            if (!Probing.TryGetValue(imageProvider, out probe))
            {
                throw new InvalidOperationException("BeginProbe was not called for this image source.");
            }

            Probing.Remove(imageProvider);
            var info = await imageProvider.GetInfoAsync().AsTask().ConfigureAwait(false);
            var report = new DiagnosticsReport();
            report.Properties["ImageSize"] = info.ImageSize;
            return report;
        }
    }
}
