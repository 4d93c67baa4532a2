// Stand-in support: marks a stand-in class as the system service of that Context name.
using System;

namespace StandIn.Android
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SystemServiceAttribute : Attribute
    {
        public SystemServiceAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
