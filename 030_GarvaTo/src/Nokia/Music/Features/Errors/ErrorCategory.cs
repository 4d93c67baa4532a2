namespace Nokia.Music.Features.Errors
{
   /// <summary>
   /// Categories used to group entries in the error log.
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
      Diagnostics = 7,
      UnknownException = 8,
   }
}
