using Xunit;

namespace Accessories.Tests
{
    /// <summary>
    /// A Bluetooth LE accessory the phone knows only by name and connection (stubs/Accessories/accessories-new-plate.json)
    /// is identified by the app's BLEDeviceTypeDetector from the product id NokiaProductIdInspector reads over GATT, and BLEDevice
    /// registers its connection task.
    /// </summary>
    public class BleAccessoryTests
    {
        [Fact]
        public void ANewChargingPlateIsIdentifiedByItsProductIdAndItsConnectionTaskRegistered()
        {
            using (var run = new LauncherRun())
            {
                run.Environment["DEVICEHUB_ACCESSORIES"] = "accessories-new-plate.json";
                run.MainPage();
                // The task (named after the plate's address) runs once the app has registered it, as the OS would on a connection change.
                run.Until(o => !o.Contains("error:"), "task 1a7dda7120connection");
                Assert.Contains("connection-task 1a7dda7120connection", run.Received);
                // Identified as a charging plate: its own page, which writes the product's default light level (medium) to it.
                run.Do("tap Wireless Charging Plate");
                run.ShowPage("WirelessChargingPlatePage");
                run.ReceivedUntil(l => l == "gatt-write " + AppJobsTests.Plate + " " + AppJobsTests.LightIntensity + " 03");
            }
        }
    }
}
