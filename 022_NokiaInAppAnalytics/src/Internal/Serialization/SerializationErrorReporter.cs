/*
 * Reports a property that an object lacks by always throwing. A missing owner or name raises a
 * null-argument exception; otherwise it raises a not-supported exception naming the property and
 * the owner's runtime type.
 */
using System;
using Nokia.InAppAnalytics.Internal.Exceptions;

namespace Nokia.InAppAnalytics.Internal.Serialization
{
    /// <summary>
    /// Handles serialization errors
    /// </summary>
    internal class SerializationErrorReporter : ISerializationErrorReporter
    {
        /// <summary>
        /// Throws SerializationException error notification about not existing property in object
        /// </summary>
        public void ReportMissingProperty(Object propOwner, String propName, Object propValue)
        {
            if (propOwner == null)
            {
                throw new SerializationArgumentNullException("propOwner");
            }

            // An empty name is rejected the same way as null, with the same null-argument
            // exception.
            if (String.IsNullOrEmpty(propName))
            {
                throw new SerializationArgumentNullException("propName");
            }

            throw new SerializationNotSupportedException("The property " + propName + " was not found for " + propOwner.GetType().Name);
        }
    }
}
