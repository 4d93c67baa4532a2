/*
 * Reports a property that could not be matched by always throwing: a null owner or a null or empty
 * property name raises an argument-null exception naming that parameter, otherwise a not-supported
 * exception names the property and the owner's runtime type.
 */
using System.Diagnostics.CodeAnalysis;
using Nokia.Analytics.Internal.Exceptions;

namespace Nokia.Analytics.Internal.Serialization
{
    /// <summary>
    /// CA1062 is silenced because both arguments are checked at the top of ReportMissingProperty
    /// itself.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Checked in the only public method")]
    internal class SerializationErrorReporter : ISerializationErrorReporter
    {
        public SerializationErrorReporter()
        {
        }

        public void ReportMissingProperty(object propOwner, string propName, object propValue)
        {
            if (propOwner == null)
            {
                throw new SerializationArgumentNullException("propOwner");
            }

            if (string.IsNullOrEmpty(propName))
            {
                throw new SerializationArgumentNullException("propName");
            }

            // With valid arguments the message uses the runtime type; e.g. propName "Id" on an
            // instance of Foo gives "The property Id was not found for Foo".
            throw new SerializationNotSupportedException(
                "The property " + propName + " was not found for " + propOwner.GetType().Name);
        }
    }
}
