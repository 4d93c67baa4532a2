/*
 * Exposes the nullable date and time that a picker page reads and sets.
 */
using System;

namespace Microsoft.Phone.Controls.NoA.Primitives
{
    public interface IDateTimePickerPage
    {
        DateTime? Value { get; set; }
    }
} 
