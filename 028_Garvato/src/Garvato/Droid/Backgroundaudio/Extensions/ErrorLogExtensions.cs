/*
 * Routes crashes to the error log store through three hooks: Xamarin's managed unhandled exception
 * raiser, unobserved task exceptions and Java's default uncaught exception handler. The managed
 * hooks switch off the Java handler when they fire, so the same crash is not logged from both
 * sides.
 */
namespace GarvaTo.Droid.BackgroundAudio.Extensions
{
	using System;
	using Android.Runtime;
	using Java.IO;
	using Java.Lang;
	using GarvaTo.Features.Errors;
	using GarvaTo.Features.Utilities.Logging;
	using Exception = System.Exception;

	public static class ErrorLogExtensions
	{
		private static NativeUnhandledExceptionHandler _nativeExceptionHandler;

		/// <summary>
		/// Each call replaces the static handler and adds another pair of event subscriptions, so
		/// repeated calls log each event more than once.
		/// </summary>
		public static void RegisterForExceptions(this IErrorLogStore errorLog)
		{
			_nativeExceptionHandler = new NativeUnhandledExceptionHandler(errorLog) { Enabled = true };

			AndroidEnvironment.UnhandledExceptionRaiser += (sender, args) =>
			{
				Logger.Error("ErrorLogExtensions", "UnhandledException: {0}", args.Exception?.Message);

				// Disable the native unhandled exception handler as we're calling unhandled exception.
				_nativeExceptionHandler.Enabled = false;

				errorLog.LogAsync(args.Exception, ErrorCategory.UnhandledException, true);
			};

			System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (sender, args) =>
			{
				// Once either managed hook fires, the Java handler stays disabled for the rest of
				// the process. This includes after an unobserved task exception that did not end
				// the process.
				Logger.Error("ErrorLogExtensions", "UnobservedTaskException: {0}", args.Exception?.Message);

				// Disable the native unhandled exception handler as we're calling unhandled exception.
				_nativeExceptionHandler.Enabled = false;

				errorLog.LogAsync(
					args.Exception, ErrorCategory.TaskException, false);
			};

			Thread.DefaultUncaughtExceptionHandler = _nativeExceptionHandler;
		}

		/// <summary>
		/// Prints the Java stack trace into a string writer and flushes it before the writer is
		/// closed, so the returned text is complete.
		/// </summary>
		private static string GetStackTraceString(Throwable throwable)
		{
			var sw = new StringWriter();
			using (var printWriter = new PrintWriter(sw))
			{
				throwable.PrintStackTrace(printWriter);
				printWriter.Flush();
				printWriter.Close();
			}

			return sw.ToString();
		}

		private class NativeUnhandledExceptionHandler
			: Java.Lang.Object, Thread.IUncaughtExceptionHandler
		{
			private readonly IErrorLogStore _errorLog;

			public bool Enabled
			{
				get; set;
			}

			public NativeUnhandledExceptionHandler(IErrorLogStore errorLog)
			{
				_errorLog = errorLog;
			}

			public void UncaughtException(Thread thread, Throwable ex)
			{
				if (!Enabled)
				{
					return;
				}

				Logger.Error(this, "UncaughtException: {0}", ex?.Message);

				var exception = new NativeException(ex.Message, GetStackTraceString(ex));
				_errorLog?.LogAsync(exception, ErrorCategory.UnhandledException, true);
			}
		}
	}
}
