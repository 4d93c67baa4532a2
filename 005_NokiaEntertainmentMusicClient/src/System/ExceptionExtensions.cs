/*
 * Formats an exception as a multi-line text report under an optional title, then repeats the same
 * block for each exception down the InnerException chain.
 */
using System;
using System.Text;

namespace System
{
    public static class ExceptionExtensions
    {
        public static string ToPrettyString(this Exception ex, string title = null)
        {
            var report = new StringBuilder();
            if (!String.IsNullOrEmpty(title))
                report.AppendLine(title);
            AppendReport(report, ex);
            return report.ToString();
        }

        private static void AppendReport(StringBuilder sb, Exception ex)
        {
            sb.AppendLine(string.Format("Name: {0}", ex.GetType().Name));
            sb.AppendLine(string.Format("Message: {0}", ex.Message));
            sb.AppendLine(string.Format("Source: {0}", ex.Source));
            // HResult is shown as unsigned decimal and then hex, e.g. -2147024809 prints as
            // 2147942487 80070057.
            sb.AppendLine(string.Format("HResult: {0} {0:X}", (uint)ex.HResult));
            sb.AppendLine(string.Format("StackTrace: {0}", ex.StackTrace));
            sb.AppendLine(string.Format("Message: {0}", ex.Message));
            if (ex.InnerException != null)
            {
                sb.AppendLine("Inner Exception:");
                AppendReport(sb, ex.InnerException);
            }
        }
    }
}
