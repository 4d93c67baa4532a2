/*
 * Logger on LoggerBase that stores nothing: content reads return null and lines are only checked
 * against an optional shared regex.
 */
using System.Text.RegularExpressions;

namespace Nokia.Music.Features.Utilities.Logging
{
  [CoverageExclude]
  public class DebugLogger : LoggerBase
  {
    private static Regex _debugRegex;

    public DebugLogger(LogLevel level)
      : base(level)
    {
    }

    public DebugLogger(LogLevel level, LogFormatDelegate logFormatDelegate)
      : base(level, logFormatDelegate)
    {
    }

    public override string GetContent()
    {
      return null;
    }

    public override string GetContent(int maxLines)
    {
      return null;
    }

    protected override void LogLine(string message)
    {
      // The match result is discarded, so nothing is recorded or written.
      if (_debugRegex != null)
      {
        _debugRegex.IsMatch(message);
      }
    }
  }
}
