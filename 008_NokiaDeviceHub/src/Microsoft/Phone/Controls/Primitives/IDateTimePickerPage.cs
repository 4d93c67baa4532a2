/*
 * Declares a readable, writable nullable DateTime value and a method that accepts a FlowDirection.
 */
using System;
using System.Windows;

namespace Microsoft.Phone.Controls.Primitives
{
  public interface IDateTimePickerPage
  {
    DateTime? Value { get; set; }
    void SetFlowDirection(FlowDirection flowDirection);
  }
}
