namespace Nokia.InteropServices.WindowsRuntime
{
    /// <summary>
    /// Texts of the code-analysis suppressions used in this assembly.
    /// </summary>
    internal static class Constants
    {
        internal const string MicrosoftGlobalSuppressions = "Microsoft.Globalization";

        internal const string AssumeImageSizeDoesNotExceedInt32MaxValue = "The pixel size of an image is assumed not to exceed Int32.MaxValue.";
    }
}
