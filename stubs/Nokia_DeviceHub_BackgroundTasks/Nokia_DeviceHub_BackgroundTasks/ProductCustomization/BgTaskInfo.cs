// Stand-in for one background task description of the background tasks component.
namespace Nokia_DeviceHub_BackgroundTasks.ProductCustomization
{
    public sealed class BgTaskInfo
    {
        public string Name { get; set; }
        public string EntryPoint { get; set; }
        public string TriggerString { get; set; }
        public string TriggerExtension { get; set; }
    }
}
