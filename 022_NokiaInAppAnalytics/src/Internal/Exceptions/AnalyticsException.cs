/*
 * Defines the library's exception hierarchy. AnalyticsException carries a message and an optional
 * inner exception. AnalyticsSerializationException narrows it to serialization failures, and six
 * further classes derive from that to name specific serialization faults. Catching
 * AnalyticsSerializationException therefore catches each of those six, and catching
 * AnalyticsException catches all of them. Every constructor only forwards to the base
 * constructors.
 */
using System;

namespace Nokia.InAppAnalytics.Internal.Exceptions
{
  class AnalyticsException : Exception
  {
    public AnalyticsException(string message)
      : base(message)
    {
    }

    public AnalyticsException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }

  class AnalyticsSerializationException : AnalyticsException
  {
    public AnalyticsSerializationException(string message)
      : base(message)
    {
    }

    public AnalyticsSerializationException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }

  class SerializationArgumentNullException : AnalyticsSerializationException
  {
    /// <summary>
    /// The message is built from the argument's name; for example, "depth" gives "Argument cannot
    /// be null: depth".
    /// </summary>
    public SerializationArgumentNullException(string argument)
      : base("Argument cannot be null: " + argument)
    {
    }

    public SerializationArgumentNullException(string argument, Exception inner)
      : base("Argument cannot be null: " + argument, inner)
    {
    }
  }

  class SerializationNotSupportedException : AnalyticsSerializationException
  {
    public SerializationNotSupportedException(string message)
      : base(message)
    {
    }

    public SerializationNotSupportedException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }

  class SerializationNotImplementedException : AnalyticsSerializationException
  {
    /// <summary>
    /// The parameterless form fixes the message to "Not implemented".
    /// </summary>
    public SerializationNotImplementedException()
      : base("Not implemented")
    {
    }

    public SerializationNotImplementedException(string message)
      : base(message)
    {
    }

    public SerializationNotImplementedException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }

  /// <summary>
  /// This stays distinct from SerializationArgumentOutOfRangeException, so catch blocks can tell a
  /// bad tag from a bad argument.
  /// </summary>
  class SerializationTagOutOfRangeException : AnalyticsSerializationException
  {
    public SerializationTagOutOfRangeException(string message)
      : base(message)
    {
    }

    public SerializationTagOutOfRangeException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }

  class SerializationArgumentOutOfRangeException : AnalyticsSerializationException
  {
    public SerializationArgumentOutOfRangeException(string message)
      : base(message)
    {
    }

    public SerializationArgumentOutOfRangeException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }

  class SerializationInvalidOperationException : AnalyticsSerializationException
  {
    public SerializationInvalidOperationException(string message)
      : base(message)
    {
    }

    public SerializationInvalidOperationException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }
}
