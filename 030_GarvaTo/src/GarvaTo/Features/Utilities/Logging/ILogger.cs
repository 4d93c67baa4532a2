/*
 * Extends the client logger with a current LogLevel and one method per severity, each taking the
 * caller, a format line and its arguments. Close is also provided, along with GetContent, which
 * reads logged text and can be capped at maxLines.
 */
using Nokia.Music.Private.Settings;

namespace GarvaTo.Features.Utilities.Logging
{
    public interface ILogger : IClientLogger
    {
	    LogLevel LogLevel { get; }
	    void Close();
	    void Diagnostic(object caller, string line, params object[] args);
	    void Debug(object caller, string line, params object[] args);
	    void Info(object caller, string line, params object[] args);
	    void Critical(object caller, string line, params object[] args);
	    void Warning(object caller, string line, params object[] args);
	    void Error(object caller, string line, params object[] args);
	    string GetContent(int maxLines);
	    string GetContent();
    }
}
