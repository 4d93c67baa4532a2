/*
 * Delegate and event data for reporting the first observed Bluetooth radio state through the
 * Enabled flag.
 */
using System;
namespace Nokia.DeviceHub.Common
{
  public delegate void InitialBluetoothStateReceived(object sender, InitialBluetoothStateEventArgs e);
  public class InitialBluetoothStateEventArgs : EventArgs
  {
    public InitialBluetoothStateEventArgs(bool enabled)
    {
      Enabled = enabled;
    }

    public bool Enabled { get; set; }
  }
}
