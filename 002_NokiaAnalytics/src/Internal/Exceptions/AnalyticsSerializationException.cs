namespace Nokia.Analytics.Internal.Exceptions
{
	using System;

	/// <summary>
	/// General serialization exception - this is thrown where the serializer encounters
	/// errors trying to serialize/deserialize
	/// </summary>
	/// 
	internal class AnalyticsSerializationException : AnalyticsException
	{
		/// <summary>
		/// Catching this type covers every specialised serialization failure declared below.
		/// </summary>
		public AnalyticsSerializationException(string message)
			: base(message)
		{

		}

		public AnalyticsSerializationException(string message, Exception inner)
			: base(message, inner)
		{

		}
	}

	/// <summary>
	/// Specialised serialization exception indicating an argument is NULL
	/// 
	/// This exception is thrown by serializable types during serialization
	/// in the event that something is trying to write out a NULL object/value.
	/// </summary>
	/// 
	internal class SerializationArgumentNullException : AnalyticsSerializationException
	{
		/// <summary>
		/// Only the argument name is passed in; the message is always built as "Argument cannot be
		/// null: " followed by that name.
		/// </summary>
		public SerializationArgumentNullException(string argument)
			: base("Argument cannot be null: " + argument)
		{

		}

		/// <summary>
		/// Same fixed message prefix as the single-argument form, keeping the underlying cause as
		/// the inner exception.
		/// </summary>
		public SerializationArgumentNullException(string argument, Exception inner)
			: base("Argument cannot be null: " + argument, inner)
		{

		}
	}

	/// <summary>
	/// Specialised serialization exception indicating that something was not supported.
	/// 
	/// This exception is thrown by serializable types during serialization
	/// in the event that something is asked of that type that it cannot support.
	/// 
	/// For example: trying to serialize a decimal type to the EMBER wire format
	/// </summary>
	/// 
	internal class SerializationNotSupportedException : AnalyticsSerializationException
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

	/// <summary>
	/// Specialised serialization exception indicating that some part of the implementation 
	/// of the serializer is incomplete.
	/// 
	/// This exception is thrown by serializable types during serialization
	/// in the event of improper use of the API
	/// </summary>
	internal class SerializationNotImplementedException : AnalyticsSerializationException
	{

		/// <summary>
		/// The parameterless form always carries the fixed message "Not implemented".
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
	/// Specialised serialization exception indicating the tag of a serialized 
	/// value is off the end (beyond) the end of deserializer's scope (eg list of 
	/// known tags)
	/// 
	/// This exception is thrown by serializable types during serialization
	/// in the event of improper use of the API: calling a getter with the wrong tag.
	/// </summary>
	internal class SerializationTagOutOfRangeException : AnalyticsSerializationException
	{
		/// <summary>
		/// Meant for lookups by a tag beyond the known tag list, as opposed to bad argument sizes
		/// or formats.
		/// </summary>
		public SerializationTagOutOfRangeException(string message)
			: base(message)
		{

		}

		public SerializationTagOutOfRangeException(string message, Exception inner)
			: base(message, inner)
		{

		}
	}
    
	/// <summary>
	/// Specialised serialization exception indicating that an argument supplied to the API 
	/// is unsuitable in some way. For example.
	/// 
	/// - The value has the wrong length (e.g. the struct needs a 4 character long string tag, or a 10 byte buffer).
	/// - The length of a file or memory buffer does not match what is required (e.g. a generator needs a file
	///   size)
	/// - A format string that is incorrectly formatted.
	/// 
	/// This exception is thrown by serializable types during serialization.
	/// </summary>
	internal class SerializationArgumentOutOfRangeException : AnalyticsSerializationException
	{
		/// <summary>
		/// Covers values of the wrong length or format; a wrong tag uses
		/// SerializationTagOutOfRangeException instead.
		/// </summary>
		public SerializationArgumentOutOfRangeException(string message)
			: base(message)
		{

		}

		public SerializationArgumentOutOfRangeException(string message, Exception inner)
			: base(message, inner)
		{

		}
	}
    
	/// <summary>
	/// Specialised serialization exception indicating that a given operation cannot be accomplished
	/// in the context of the serialization or deserialization process. For example:
	/// 
	/// - an object has been expected but a primitive has been found.
	/// - a stream has been expected but a value has been found,
	/// etc.
	/// </summary>
	internal class SerializationInvalidOperationException : AnalyticsSerializationException
	{
		/// <summary>
		/// Meant for a request that does not match the current serialization context, such as
		/// reading a stream where a value is stored.
		/// </summary>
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
