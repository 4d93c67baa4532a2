using System;

namespace GarvaTo.Features.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The full description of the exception for logs: type, message, stack trace and inner
        /// exceptions.
        /// </summary>
        public static string ToLongString(this Exception exception)
        {
            return exception == null ? string.Empty : exception.ToString();
        }

        /// <summary>
        /// The name an error log gives the exception: its type name, with the inner exception's
        /// type for wrapping exceptions (aggregate or invocation) that carry one.
        /// </summary>
        public static string GetNameForErrorLog(this Exception exception)
        {
            if (exception == null)
            {
                return string.Empty;
            }

            string name = exception.GetType().Name;
            Exception inner = exception is AggregateException || exception is System.Reflection.TargetInvocationException ? exception.InnerException : null;
            return inner != null ? name + "(" + inner.GetType().Name + ")" : name;
        }
    }
}
