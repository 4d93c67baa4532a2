namespace Nokia.DeviceHub
{
    /// <summary>
    /// Light levels of a notification device's indicator, as the brightness picker's tags give them.
    /// </summary>
    public enum IndicatorColorIntensityType
    {
        Off = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }
}
