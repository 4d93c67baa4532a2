namespace GarvaTo.Features.Errors
{
  /// <summary>
  /// Kinds of error entries written to the error log.
  /// </summary>
  public enum ErrorCategory
  {
    UnhandledException,
    NavigationFailure,
    UnobservedTaskException,
    AsyncException,
    ApiException,
    LogContent,
    UnexpectedErrorMessage,
    // Members the callers name that this enum lacked, added after the existing ones.
    Client = 7,
    Data = 8,
    Ios = 9,
    ServiceError = 10,
    TaskException = 11,
    Warning = 12
  }
}
