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
  }
}
