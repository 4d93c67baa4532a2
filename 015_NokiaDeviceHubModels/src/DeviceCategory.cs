/*
 * Categories a device can be grouped under, such as phones, displays, headsets, fitness gear or
 * chargers.
 */
namespace Nokia.DeviceHub.Models
{
    public enum DeviceCategory
    {
        Accessories,
        Phones,
        Computers,
        Tablets,
        GameConsoles,
        Displays,
        Printers,
        Other,
        Headsets,
        Headphones,
        Speakers,
        Keyboards,
        CarKits,
        Fitness,
        Chargers
    }
}
