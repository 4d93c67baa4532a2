// Stand-in for Xamarin.Android's Android.App.IntentFilterAttribute (an intent filter of a component).
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; private set; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string[] DataSchemes { get; set; }
        public string DataHost { get; set; }
        public string[] DataHosts { get; set; }
        public string DataPath { get; set; }
        public string DataPathPrefix { get; set; }
        public string DataPathPattern { get; set; }
        public string DataMimeType { get; set; }
        public string DataPort { get; set; }
        public int Priority { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
    }
}
